using UnityEngine;

/// <summary>
/// A mob: while the Player or the Generator (the nearer) is within range, it turns to it and fires
/// its bullet at its rate of fire.
/// </summary>
public class Mob : MonoBehaviour {
	public float range=8f;
	public float rateOfFire=1f;
	public GameObject bullet;
	public float bulletSpeed=10f;
	public int minDamage=5;
	public int maxDamage=10;
	private float lastShot;
	
	void Update() {
		Transform target=null;
		float nearest=0;
		foreach (string targetTag in new string[] {"Player", "Generator"}) {
			GameObject found=GameObject.FindGameObjectWithTag(targetTag);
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
		shot.GetComponent<AmmoData>().SetAmmoData(transform.position,range,bulletSpeed,minDamage,maxDamage,false);
	}
}
