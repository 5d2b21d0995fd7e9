using UnityEngine;

/// <summary>
/// Arms the player with the Store's two slot weapons (on __GameMaster), swaps them on
/// ControlsData.SwitchWeapon and puts the player back at the start for a new round.
/// </summary>
public class GameMaster : MonoBehaviour {
	private GameObject player;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private GameObject[] weapons=new GameObject[2];
	
	void Awake() {
		player=GameObject.FindGameObjectWithTag("Player");
		startPosition=player.transform.position;
		startRotation=player.transform.rotation;
		GiveWeapons();
	}
	
	void Update() {
		if (!ControlsData.SwitchWeapon) return;
		GameObject last=weapons[0].active ? weapons[0] : weapons[1];
		GameObject next=last==weapons[0] ? weapons[1] : weapons[0];
		next.SetActiveRecursively(true);
		player.GetComponent<Movement>().SetWeapon(next);
		last.SetActiveRecursively(false);
		ControlsData.SwitchWeapon=false;
	}
	
	public void ReSpawn(GameObject player) {
		player.transform.position=startPosition;
		player.transform.rotation=startRotation;
		Health health=player.GetComponent<Health>();
		health.CurrentHealth=health.maxHealth;
		foreach (GameObject weapon in weapons) {
			Destroy(weapon);
		}
		GiveWeapons();
		player.GetComponent<Movement>().SetWeapon(weapons[0]);
	}
	
	/// <summary>
	/// Slot 1 is active and tagged Weapon, for Movement to find; slot 2 waits inactive.
	/// </summary>
	void GiveWeapons() {
		BaseCharacter baseChar=GameObject.Find("BaseChar").GetComponent<BaseCharacter>();
		weapons[0]=GiveWeapon(baseChar.WeaponSlot1);
		weapons[1]=GiveWeapon(baseChar.WeaponSlot2);
		weapons[0].tag="Weapon";
		weapons[1].SetActiveRecursively(false);
	}
	
	GameObject GiveWeapon(string name) {
		GameObject weapon=Instantiate(Resources.Load("Weapons/"+name),player.transform.position,player.transform.rotation) as GameObject;
		weapon.transform.parent=player.transform;
		return weapon;
	}
}
