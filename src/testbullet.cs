/*
 * A single-hit bullet. Every frame it raycasts over the distance it is about to move. On the first
 * non-trigger collider, other than a Player-tagged one for player ammo, it applies damage and
 * destroys itself without moving; otherwise it advances and dies past maxRange. Fired shots are
 * counted in the level statistics, and OnTriggerEnter counts accurate shots only for player ammo.
 */
using UnityEngine;

public class testbullet : MonoBehaviour {
	private LevelStatistic lvlStatClass;
	
	private AmmoData ammo;
	private Transform myTransform;
	
	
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
		// A zero-length step, such as when deltaTime is 0 during a pause, skips the raycast.
		if (Vector3.Distance(myTransform.position,myTransform.position+direction)<=0) {
			
		} else {
			RaycastHit hit;
			if (Physics.Raycast(myTransform.position,direction,out hit, Vector3.Distance(myTransform.position,myTransform.position+direction))) {
				if (hit.collider!=null) {
					if (!hit.collider.isTrigger) {
						if (ammo.isPlayer && hit.collider.tag=="Player") {
						
						} else {
							OnTriggerEnter(hit.collider);
							return;
						}
					
					}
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
		if (ammo.isPlayer && other.tag=="Player") return;
		if (other.transform.root.rigidbody) {
			Rigidbody rigid=other.transform.root.rigidbody;
			// Kinematic bodies ignore forces, so only non-kinematic roots are pushed.
			if (!rigid.isKinematic) rigid.AddForce(transform.forward,ForceMode.Impulse);
		}
		Health health=other.transform.root.GetComponent<Health>();
		if (health) {
			if (lvlStatClass && ammo.isPlayer) lvlStatClass.GetLevelStat("ShotsAccurate").BaseValue++;
			// Adding 1 makes maxDamage reachable. For example, values of 5 and 8 give damage from
			// 5 to 8.
			int damage = Random.Range(ammo.minDamage, ammo.maxDamage+1);
			health.ApplyDamage(damage, ammo.isPlayer);
		}
		Destroy(gameObject);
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
			if (lvlStatClass) lvlStatClass.GetLevelStat("ShotsAccurate").BaseValue++;
		}
		Destroy(gameObject);
	}
}
