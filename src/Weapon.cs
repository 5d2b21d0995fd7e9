using UnityEngine;

/// <summary>
/// A weapon the player holds: its clip and spare clips, fire rate, reload, damage and bullet.
/// </summary>
public class Weapon : MonoBehaviour {
	public int curAmmo;
	public int curCapacityCount;
	public int Capacity;
	public float RateOfFire;
	public float ReloadSpeed;
	public float CurReloadTime;
	public float ReloadTimeBonus;
	public float MinReloadTime;
	public int MinDamage;
	public int MaxDamage;
	public float MaxRange;
	public float BulletSpeed;
	public bool IsAccurate;
	public bool ejectOnReload;
	public GameObject bullet;
	public GameObject shell;
	public Texture MenuPic;
	public AudioClip reloadSound;
	public AudioClip noAmmoSound;
	
	public int CurAmmo {
		get { return curAmmo; }
		set { curAmmo=value; }
	}
	
	public int CurCapacityCount {
		get { return curCapacityCount; }
		set { curCapacityCount=value; }
	}
	
	/// <summary>
	/// The collider of a Mob standing between the player and the muzzle, else null.
	/// </summary>
	public Collider CloseTarget {
		get {
			RaycastHit hit;
			if (Physics.Linecast(transform.root.position,transform.Find("BulletSpawn").position,out hit,-1) && hit.collider.tag=="Mob") {
				return hit.collider;
			}
			return null;
		}
	}
}
