/*
 * A turret's bullet. It moves forward every frame, raycasting over each step, and hits the first
 * non-trigger collider whose root is not tagged Player, Turret or Generator. On a hit it pushes
 * that root's rigidbody, damages its Health and destroys itself. It also dies past maxRange and
 * keeps no level statistics.
 */
using UnityEngine;

public class turretbullet : MonoBehaviour {
	
	private AmmoData ammo;
	private Transform myTransform;
	
	
	void Awake() {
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
		if (Vector3.Distance(myTransform.position,myTransform.position+direction)<=0) {
			
		} else {
			RaycastHit hit;
			if (Physics.Raycast(myTransform.position,direction,out hit, Vector3.Distance(myTransform.position,myTransform.position+direction))) {
				if (hit.collider!=null) {
					if (!hit.collider.isTrigger) {
						// Friendly roots are passed through, so the bullet keeps moving past the
						// player, turrets and generators.
						if (hit.collider.transform.root.tag=="Player" || hit.collider.transform.root.tag=="Turret" || hit.transform.root.tag=="Generator") {
						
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
		if (other.transform.root.tag=="Player" || other.transform.root.tag=="Turret" || other.transform.root.tag=="Generator") return;
		if (other.transform.root.rigidbody) {
			other.transform.root.rigidbody.AddForce(transform.forward,ForceMode.Impulse);
		}
		Health health=other.transform.root.GetComponent<Health>();
		if (health) {
			// Damage ranges from minDamage to maxDamage minus one, because the int overload
			// excludes its upper bound.
			int damage = Random.Range(ammo.minDamage, ammo.maxDamage);
			health.ApplyDamage(damage, ammo.isPlayer);
		}
		Destroy(gameObject);
	}
}
