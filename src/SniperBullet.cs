/*
 * A piercing bullet that moves along its forward axis every frame, raycasting over each step so
 * fast shots do not skip colliders. Each non-trigger collider it meets damages its root's Health,
 * except a root it just hit or the player when the ammo is the player's. The bullet stops on a
 * collider tagged Generator, on anything without Health, or past maxRange. OnDestroy counts the
 * shot as accurate once if anything was damaged.
 */
using UnityEngine;

public class SniperBullet : MonoBehaviour {
	private LevelStatistic lvlStatClass;
	
	private AmmoData ammo;
	private Transform myTransform;
	private Transform lastTarget;
	private bool hit;
	
	void Awake() {
		GameObject lvlStat=GameObject.Find("__LevelStatistic");
		if (lvlStat) {
			lvlStatClass=lvlStat.GetComponent<LevelStatistic>();
		}
		if (lvlStatClass) lvlStatClass.GetLevelStat("ShotsPerformed").BaseValue++;
		myTransform=transform;
		ammo=gameObject.GetComponent<AmmoData>();
	}
	
	// Update is called once per frame
	void Update () {
		if (ammo==null) {
			ammo=gameObject.GetComponent<AmmoData>();
			return;
		}
		Vector3 direction=myTransform.forward*ammo.bulletSpeed*Time.deltaTime;
		RaycastHit hit;
		// The ray length equals the step length, so only colliders between the current and next
		// positions are tested.
		if (Physics.Raycast(myTransform.position,direction,out hit, Vector3.Distance(myTransform.position,myTransform.position+direction))) {
			if (hit.collider!=null) {
				if (!hit.collider.isTrigger) {
					OnTriggerEnter(hit.collider);
				}
			}
		}
		myTransform.position+=direction;
		if (Vector3.Distance(myTransform.position,ammo.startPoint)>=ammo.maxRange) {
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.isTrigger) return;
		//if hit same enemy as before - skip
		if (lastTarget==other.transform.root || (ammo.isPlayer && other.transform.root.tag=="Player")) {
			return;
		}
		// Remembering the root keeps consecutive colliders on the same target from being damaged
		// again by this bullet.
		lastTarget=other.transform.root;
		if (other.transform.root.rigidbody) {
			other.transform.root.rigidbody.AddForce(transform.forward*3,ForceMode.Impulse);
		}
		Health health=other.transform.root.GetComponent<Health>();
		if (health!=null && ammo!=null) {
			hit=true;
			// The int overload excludes its upper bound, so damage ranges from minDamage to
			// maxDamage minus one.
			int damage = Random.Range(ammo.minDamage, ammo.maxDamage);
			health.ApplyDamage(damage, ammo.isPlayer);
			if (other.gameObject.tag=="Generator") {
				Destroy(gameObject);
			}
		} else {
			Destroy(gameObject);
		}
	}
	
	void OnDestroy() {
		if (hit && lvlStatClass) {
			lvlStatClass.GetLevelStat("ShotsAccurate").BaseValue++;
		}
	}
	
	void PointBlank(Collider other) {
		if (!lvlStatClass) {
			GameObject lvlStat=GameObject.Find("__LevelStatistic");
			if (lvlStat) {
				lvlStatClass=lvlStat.GetComponent<LevelStatistic>();
			}
			if (lvlStatClass) lvlStatClass.GetLevelStat("ShotsPerformed").BaseValue++;
		}
		Health enemy=other.GetComponent<Health>();
		if (enemy) {
			enemy.ApplyDamage(System.Convert.ToInt32(gameObject.name),true);
			hit=true;
		}
		Destroy(gameObject);
	}
}
