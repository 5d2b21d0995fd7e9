/*
 * A spawner shot. At start it fans out pelletCount copies of pellet from its own position, turns
 * each by a random whole angle from -15 to 14 degrees around the up axis, gives each this object's
 * ammo values, and then destroys itself. If PointBlank ran first, Start spawns nothing; PointBlank
 * instead applies all the pellets' damage to one collider at once.
 */
using UnityEngine;

public class ShotgunBullet : MonoBehaviour {
	public GameObject pellet;
	private LevelStatistic lvlStatClass;
	public int pelletCount;
	
	private Vector3 spawnPosition;
	private Quaternion spawnRotation;
	private AmmoData ammo;
	private bool pointBlank;
	
	// Use this for initialization
	void Start () {
		GameObject lvlStat=GameObject.Find("__LevelStatistic");
		if (lvlStat) {
			lvlStatClass=lvlStat.GetComponent<LevelStatistic>();
		}

		ammo=gameObject.GetComponent<AmmoData>();
		
		spawnPosition=transform.position;
		spawnRotation=transform.rotation;
		if (pointBlank) return;
		for (int i=0; i<pelletCount; i++) {
			GameObject pelletObj=Instantiate(pellet,spawnPosition,spawnRotation) as GameObject;
			pelletObj.transform.RotateAround(pelletObj.transform.position,Vector3.up,Random.Range(-15,15));
			pelletObj.name="Pellet";
			AmmoData pelletAmmo=pelletObj.GetComponent<AmmoData>();
			if (pelletAmmo) {
				pelletAmmo.SetAmmoData(ammo.startPoint,ammo.maxRange,ammo.bulletSpeed,ammo.minDamage,ammo.maxDamage,ammo.isPlayer);
			}
		}
		Destroy(gameObject);
	}
	
	void PointBlank(Collider other) {
		pointBlank=true;
		if (!lvlStatClass) {
			GameObject lvlStat=GameObject.Find("__LevelStatistic");
			if (lvlStat) {
				lvlStatClass=lvlStat.GetComponent<LevelStatistic>();
			}
		}
		Health enemy=other.GetComponent<Health>();
		if (enemy) {
			// Damage per pellet is parsed from this object's name. For example, a name of "12"
			// with 8 pellets deals 96 damage.
			enemy.ApplyDamage(System.Convert.ToInt32(gameObject.name)*pelletCount,true);
			if (lvlStatClass) {
				lvlStatClass.GetLevelStat("ShotsPerformed").BaseValue+=pelletCount;
				lvlStatClass.GetLevelStat("ShotsAccurate").BaseValue+=pelletCount;
			}
		}
		Destroy(gameObject);
	}
}
