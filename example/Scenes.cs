/*
 * Register gives Host one builder per scene name. Each builder creates its objects through Make
 * and the small helpers below, then fills the public fields the scripts read. Objects passed to
 * Host.Prefab are templates for Instantiate. Host.Resource files objects under paths such as
 * Textures/Weapon/, Weapons/ and Items/ for lookup by path. Texts collects every GUIText made by
 * Text and is emptied only when PlayScene0 starts. PlayScene0 builds the world, the pad and stick
 * before the HUD camera, the HUD textures, the player, the spawner and every weapon and item.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;

/// <summary>
/// The three scenes the scripts load, built in code with the names, tags and layers their Awake
/// and Start look up. Textures and sounds are blank placeholders named after their field or path.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The GUITexts of the scene in play, for the example to print.
	/// </summary>
	public static List<GUIText> Texts=new List<GUIText>();
	
	public static void Register() {
		Host.Scene("LocStart",LocStart);
		Host.Scene("Loc0",Loc0);
		Host.Scene("PlayScene0",PlayScene0);
	}
	
	/// <summary>
	/// The position is set before the parent, and Transform.parent keeps the world position, so
	/// position is always in world coordinates, even for children.
	/// </summary>
	static GameObject Make(string name, string tag, int layer, Vector3 position, Transform parent) {
		GameObject go=new GameObject(name) { tag=tag, layer=layer };
		go.transform.position=position;
		go.transform.parent=parent;
		return go;
	}
	
	static Texture2D Tex(string name) {
		return new Texture2D { name=name };
	}
	
	/// <summary>
	/// The name doubles as the tag, which is how FindGameObjectWithTag("BonusButton") finds the
	/// bonus button.
	/// </summary>
	static GUITexture Picture(string name, Vector3 position, Transform parent) {
		GUITexture picture=Make(name,name,0,position,parent).AddComponent<GUITexture>();
		picture.texture=Tex(name);
		return picture;
	}
	
	/// <summary>
	/// Also tagged with its name, and recorded in Texts so that Program's Print lists it.
	/// </summary>
	static GUIText Text(string name, string text, Transform parent) {
		GUIText label=Make(name,name,0,Vector3.zero,parent).AddComponent<GUIText>();
		label.text=text;
		Texts.Add(label);
		return label;
	}
	
	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size) {
		BoxCollider box=go.AddComponent<BoxCollider>();
		box.center=center;
		box.size=size;
		return box;
	}
	
	static Rigidbody Body(GameObject go, bool isKinematic) {
		Rigidbody body=go.AddComponent<Rigidbody>();
		body.isKinematic=isKinematic;
		return body;
	}
	
	static void LocStart() {
		MenuStart menu=new GameObject("MenuStart").AddComponent<MenuStart>();
		menu.Background=new GUITexture[] {Picture("Background0",Vector3.zero,null), Picture("Background1",Vector3.zero,null)};
		// Only the first background starts visible.
		menu.Background[1].enabled=false;
		menu.ButtonExit=Tex("ButtonExit");
		menu.ButtonBack=Tex("ButtonBack");
	}
	
	static void Loc0() {
		MenuMain menu=new GameObject("MenuMain").AddComponent<MenuMain>();
		menu.Background=new GUITexture[] {Picture("Background0",Vector3.zero,null), Picture("Background1",Vector3.zero,null), Picture("Background2",Vector3.zero,null)};
		menu.Background[1].enabled=menu.Background[2].enabled=false;
		menu.loadingImages=new Texture[] {Tex("Loading0"), Tex("Loading1")};
		menu.buttonPic=Tex("buttonPic");
		menu.buttonDownPic=Tex("buttonDownPic");
		menu.buttonStartPic=Tex("buttonStartPic");
		menu.PlayerCharacterPref=Host.Prefab(new GameObject("BaseChar"));
		menu.PlayerCharacterPref.AddComponent<BaseCharacter>();
		menu.Generator=new GameObject("Generator");
		// Each weapon gets two menu textures, a normal one and one under Locked/, so both paths
		// exist for every WeaponName value.
		foreach (WeaponName weapon in Enum.GetValues(typeof(WeaponName))) {
			Host.Resource("Textures/Weapon/"+weapon,Tex("Textures/Weapon/"+weapon));
			Host.Resource("Textures/Weapon/Locked/"+weapon,Tex("Textures/Weapon/Locked/"+weapon));
		}
	}
	
	/// <summary>
	/// A bullet prefab: the script, its AmmoData, nothing to see.
	/// </summary>
	static GameObject Bullet<T>(string name) where T : MonoBehaviour, new() {
		GameObject bullet=Host.Prefab(new GameObject(name));
		bullet.AddComponent<T>();
		bullet.AddComponent<AmmoData>();
		return bullet;
	}
	
	/// <summary>
	/// A solid thing with hit points: the generator, turrets and mobs.
	/// </summary>
	static GameObject Target(string name, int maxHealth) {
		GameObject go=Host.Prefab(Make(name,name,0,Vector3.zero,null));
		go.AddComponent<Health>().maxHealth=maxHealth;
		// The box is 1 by 2 by 1 and raised 0.5, so it spans from 0.5 below the origin to 1.5
		// above it.
		Box(go,new Vector3(0,0.5f,0),new Vector3(1,2,1));
		return go;
	}
	
	/// <summary>
	/// A turret that reaches the mobs' spawn points from the generator's side.
	/// </summary>
	static GameObject Armed(GameObject turret, GameObject bullet) {
		Turret gun=turret.AddComponent<Turret>();
		gun.bullet=bullet;
		// From the turret places at x ±3, z -4, the farthest spawn point is 6,0,10 seen from
		// -3,0,-4, which is about 16.6 away and inside 18.
		gun.range=18;
		return turret;
	}
	
	static void PlayScene0() {
		// Cleared first, so entries from an earlier load of this scene are dropped.
		Texts.Clear();
		GameObject testbulletPrefab=Bullet<testbullet>("Bullet");
		GameObject turretbulletPrefab=Bullet<turretbullet>("TurretBullet");
		GameObject shell=Host.Prefab(new GameObject("Shell"));
		Body(shell,false);
		
		GameObject cam=Make("Main Camera","MainCamera",0,new Vector3(0,8.4f,-6),null);
		cam.transform.rotation=Quaternion.Euler(54.5f,0,0);
		cam.AddComponent<Camera>().orthographicSize=8;
		cam.AddComponent<GUILayer>();
		MenuAfterGame results=cam.AddComponent<MenuAfterGame>();
		results.enabled=false;
		results.Generator=Target("Generator",300);
		results.Turret=Armed(Target("Turret",100),turretbulletPrefab);
		results.GenPosition=Make("GenPosition","Untagged",0,new Vector3(0,0,-4),null).transform;
		results.TurretsPosition=new Transform[] {Make("TurretPosition","Untagged",0,new Vector3(-3,0,-4),null).transform, Make("TurretPosition","Untagged",0,new Vector3(3,0,-4),null).transform};
		// The left door is pushed by the player, the right one stops him.
		results.DoorsPrefab=Make("Doors","Doors",0,new Vector3(0,0,-8),null);
		// Both door boxes are 2 wide and 0.5 deep, centred at x -1 and x 1, so they meet at x 0.
		// Only the left one gets a movable body, of mass 5.
		Body(Box(Make("Door","Untagged",0,new Vector3(-1,0,-8),results.DoorsPrefab.transform),new Vector3(0,0.5f,0),new Vector3(2,2,0.5f)).gameObject,false).mass=5;
		Box(Make("Door","Untagged",0,new Vector3(1,0,-8),results.DoorsPrefab.transform),new Vector3(0,0.5f,0),new Vector3(2,2,0.5f));
		// Doors becomes a prefab only after both doors are attached to it, and a copy is then
		// instantiated into the scene.
		Host.Prefab(results.DoorsPrefab);
		// The scene itself places one generator at GenPosition and one turret at each
		// TurretsPosition, from the same prefabs MenuAfterGame holds.
		Object.Instantiate(results.Generator,results.GenPosition.position,Quaternion.identity);
		foreach (Transform at in results.TurretsPosition) Object.Instantiate(results.Turret,at.position,Quaternion.identity);
		Object.Instantiate(results.DoorsPrefab);
		
		// The HUD camera looks along +z far below the world; the pad and the stick sit before it on layer 10.
		GameObject hud=Make("HUD Camera","HUDCamera",0,new Vector3(0,-100,0),null);
		hud.AddComponent<Camera>();
		GameObject pad=Make("MovePad","Untagged",0,new Vector3(0,-100,10),null);
		pad.AddComponent<Aligner>().align=Aligner.Aligns.DownLeft;
		Make("Aligner","Untagged",0,new Vector3(-1.5f,-101.5f,10),pad.transform);
		// Each entry is a name and an offset from the pad centre: "KeyLeftUp -1 1" gives a button
		// at -1,-99,10. The name must match a Controls.Button member, or Enum.Parse throws.
		string[] keys={"KeyUp 0 1", "KeyDown 0 -1", "KeyLeft -1 0", "KeyRight 1 0", "KeyLeftUp -1 1", "KeyLeftDown -1 -1", "KeyRightUp 1 1", "KeyRightDown 1 -1"};
		foreach (string key in keys) {
			string[] part=key.Split(' ');
			GameObject button=Make(part[0],"Untagged",10,new Vector3(float.Parse(part[1]),-100+float.Parse(part[2]),10),pad.transform);
			button.AddComponent<Controls>().button=(Controls.Button)Enum.Parse(typeof(Controls.Button),part[0]);
			Box(button,Vector3.zero,Vector3.one);
		}
		GameObject stick=Make("ShootJoystick","ShootJoystick",0,new Vector3(0,-100,10),null);
		stick.AddComponent<Aligner>().align=Aligner.Aligns.DownRight;
		Make("Aligner","Untagged",0,new Vector3(1.5f,-101.5f,10),stick.transform);
		Make("Center","Untagged",0,new Vector3(0,-100,9.5f),stick.transform);
		// Area is a 3 by 3 box on layer 10 under ShootOverrider, which sits under the stick; all
		// three share the stick's centre.
		Box(Make("Area","Untagged",10,new Vector3(0,-100,10),Make("ShootOverrider","Untagged",0,new Vector3(0,-100,10),stick.transform).transform),Vector3.zero,new Vector3(3,3,1));
		
		GameObject gui=new GameObject("HUD");
		ControlsManager controls=gui.AddComponent<ControlsManager>();
		controls.PlayTexture=Tex("PlayTexture");
		controls.PauseTexture=Tex("PauseTexture");
		gui.AddComponent<PauseMenu>().enabled=false;
		Picture("PauseButton",new Vector3(0,0,1),gui.transform).texture=controls.PauseTexture;
		GUITexture bonus=Picture("BonusButton",new Vector3(0.5f,0,1),gui.transform);
		bonus.gameObject.AddComponent<Controls>().button=Controls.Button.UseBonus;
		// This child named Text is the label that the bonus command in Program finds with
		// transform.Find and fills. It starts empty.
		Text("Text","",bonus.transform);
		GUITexture slot=Picture("SwitchWeapon",new Vector3(0,0,1),gui.transform);
		slot.gameObject.AddComponent<Controls>().button=Controls.Button.SwitchWeapon;
		Picture("WeaponPic",new Vector3(0,0,0.5f),slot.transform);
		GUITexture reload=Picture("Reload",new Vector3(0,0,1),gui.transform);
		reload.pixelInset=new Rect(520,400,70,70);
		reload.gameObject.AddComponent<Controls>().button=Controls.Button.Reload;
		Text("AmmoText","",slot.transform).pixelOffset=new Vector2(20,20);
		Text("MoneyText","$0",gui.transform);
		Text("HPBar","",gui.transform);
		
		// The player is on layer 8 and the mob prefab on layer 9 (set below), and both get
		// kinematic bodies.
		GameObject player=Make("Player","Player",8,Vector3.zero,null);
		Movement movement=player.AddComponent<Movement>();
		movement.moveSpeed=3;
		movement.SpeedBonus=0.5f;
		movement.weaponFlash=Host.Prefab(new GameObject("weaponFlash"));
		movement.weaponFire=Host.Prefab(new GameObject("weaponFire"));
		movement.weaponFire.AddComponent<ParticleEmitter>();
		player.AddComponent<Health>().maxHealth=100;
		Box(player,new Vector3(0,0.5f,0),new Vector3(1,2,1));
		Body(player,true);
		GameObject model=Make("Model","Untagged",8,Vector3.zero,player.transform);
		model.AddComponent<PlayerAnimation>();
		model.AddComponent<Animation>();
		
		new GameObject("__LevelStatistic").AddComponent<LevelStatistic>();
		GameObject master=new GameObject("__GameMaster");
		SpawnController spawner=master.AddComponent<SpawnController>();
		spawner.mob=Target("Mob",30);
		spawner.mob.layer=9;
		Body(spawner.mob,true);
		Mob mob=spawner.mob.AddComponent<Mob>();
		mob.bullet=testbulletPrefab;
		// The spawn points are 15 to 16 units from the generator: the mobs' fire reaches it.
		mob.range=17;
		spawner.spawnPoints=new Transform[] {Make("SpawnPoint","Untagged",0,new Vector3(-6,0,10),null).transform,
			Make("SpawnPoint","Untagged",0,new Vector3(0,0,12),null).transform, Make("SpawnPoint","Untagged",0,new Vector3(6,0,10),null).transform};
		master.AddComponent<GameMaster>();
		// The ground's top face is at y -0.6, just below the bottom of each Target box at -0.5.
		Box(new GameObject("Ground"),new Vector3(0,-1.1f,0),new Vector3(200,1,200));
		
		GameObject sniperBullet=Bullet<SniperBullet>("SniperBullet");
		GameObject shotgunBullet=Bullet<ShotgunBullet>("ShotgunBullet");
		shotgunBullet.GetComponent<ShotgunBullet>().pellet=testbulletPrefab;
		shotgunBullet.GetComponent<ShotgunBullet>().pelletCount=6;
		foreach (WeaponName name in Enum.GetValues(typeof(WeaponName))) {
			// Weapons fall into three kinds by name. SVD, for example, gets sniper bullets, 5
			// rounds, RateOfFire 1, 40 to 60 damage and range 40. A name in neither list gets
			// plain bullets, 30 rounds, RateOfFire 0.1, 8 to 12 damage and range 20.
			bool sniper=name==WeaponName.HRifle || name==WeaponName.VSS || name==WeaponName.SVD;
			bool shotgun=name==WeaponName.SawedOff || name==WeaponName.Pompa || name==WeaponName.AutoShotgun || name==WeaponName.SPAS12;
			GameObject model3d=Host.Prefab(new GameObject(name.ToString()));
			model3d.AddComponent<AudioSource>();
			Make("BulletSpawn","Untagged",0,new Vector3(0,0,0.9f),model3d.transform);
			Make("Eject","Untagged",0,new Vector3(0.3f,0,0.3f),model3d.transform);
			Weapon weapon=model3d.AddComponent<Weapon>();
			weapon.bullet=sniper ? sniperBullet : shotgun ? shotgunBullet : testbulletPrefab;
			weapon.shell=shell;
			weapon.IsAccurate=sniper;
			weapon.ejectOnReload=shotgun;
			// The magazine starts full, because Capacity and curAmmo get the same value.
			weapon.Capacity=weapon.curAmmo=sniper ? 5 : shotgun ? 6 : 30;
			weapon.curCapacityCount=4;
			weapon.RateOfFire=sniper ? 1f : shotgun ? 0.8f : 0.1f;
			weapon.ReloadSpeed=2f;
			weapon.ReloadTimeBonus=0.2f;
			weapon.MinReloadTime=1f;
			weapon.MinDamage=sniper ? 40 : shotgun ? 5 : 8;
			weapon.MaxDamage=sniper ? 60 : shotgun ? 8 : 12;
			weapon.MaxRange=sniper ? 40 : 20;
			weapon.BulletSpeed=40;
			// MenuPic is a new texture with the same name as the one Loc0 files, not the same
			// object.
			weapon.MenuPic=Tex("Textures/Weapon/"+name);
			Host.Resource("Weapons/"+name,model3d);
		}
		GameObject turret=Armed(Target("MobileTurret",100),turretbulletPrefab);
		GameObject mine=Target("Mine",1);
		turret.tag=mine.tag="Item";
		// The mine has 1 hit point and a trigger collider. Both items are tagged Item, which
		// replaces the tag Target gave them.
		mine.collider.isTrigger=true;
		Host.Resource("Items/MobileTurret",turret);
		Host.Resource("Items/Mine",mine);
	}
}
