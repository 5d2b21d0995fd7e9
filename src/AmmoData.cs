using UnityEngine;

/// <summary>
/// What a bullet carries: where it started, how far and fast it flies, its damage and whose it is.
/// </summary>
public class AmmoData : MonoBehaviour {
	public Vector3 startPoint;
	public float maxRange;
	public float bulletSpeed;
	public int minDamage;
	public int maxDamage;
	public bool isPlayer;
	
	public void SetAmmoData(Vector3 startPoint, float maxRange, float bulletSpeed, int minDamage, int maxDamage, bool isPlayer) {
		this.startPoint=startPoint;
		this.maxRange=maxRange;
		this.bulletSpeed=bulletSpeed;
		this.minDamage=minDamage;
		this.maxDamage=maxDamage;
		this.isPlayer=isPlayer;
	}
}
