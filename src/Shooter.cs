using UnityEngine;

/// <summary>
/// What mobs and turrets share: while one of their targets is within range, they turn to the
/// nearest (on a tie, the one found first) and fire their bullet at their rate of fire.
/// </summary>
public abstract class Shooter : MonoBehaviour {
	public float range=8f;
	public float rateOfFire=1f;
	public GameObject bullet;
	public float bulletSpeed=10f;
	public int minDamage=5;
	public int maxDamage=10;
	private float lastShot;
	
	/// <summary>
	/// What it shoots at, in the order that settles a tie; a missing one is null.
	/// </summary>
	protected abstract GameObject[] Targets();
	
	/// <summary>
	/// Whether its shots count and pay as the player's.
	/// </summary>
	protected abstract bool IsPlayer { get; }
	
	void Update() {
		// The player's turrets hold fire once the round has ended, so the results stand.
		if (IsPlayer && ControlsData.Locked) return;
		Transform target=null;
		float nearest=0;
		foreach (GameObject found in Targets()) {
			if (!found) continue;
			float distance=Vector3.Distance(found.transform.position,transform.position);
			if (target==null ? distance<=range : distance<nearest) {
				target=found.transform;
				nearest=distance;
			}
		}
		if (target==null) return;
		transform.rotation=Quaternion.LookRotation(target.position-transform.position);
		if (lastShot>0 && Time.time-lastShot<rateOfFire) return;
		lastShot=Time.time;
		GameObject shot=Instantiate(bullet,transform.position,transform.rotation) as GameObject;
		shot.GetComponent<AmmoData>().SetAmmoData(transform.position,range,bulletSpeed,minDamage,maxDamage,IsPlayer);
	}
}
