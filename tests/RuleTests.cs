/*
 * Checks the rules behind the jobs, their branches and error paths, each test setting up its case
 * directly. A test writes PlayerPrefs, switches Host.Platform, places a still mob with
 * Game.StillMob or changes a stat, weapon or object by hand. It then drives frames with Game.Run
 * and reads health, level statistics, ammo text, timeScale and Host.Events. Mobs start with 30
 * health, the generator with 300 and the player with 100. Those starting values are what the
 * damage sums below are worked from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests {
	[Fact]
	public void NewGameAsksOnlyOverASaveAndKeepsBothVolumes() {
		Game.Start("LocStart");
		// A saved Level is what makes New game ask before starting over.
		PlayerPrefs.SetInt("Level",2);
		PlayerPrefs.SetInt("SoundVolume",30);
		PlayerPrefs.SetInt("MusicVolume",40);
		Game.Run("frames 1", "click New game");
		Assert.True(Game.Shows("Continue"));
		Assert.True(Game.Shows("Are you sure?"));
		// No closes the question and loads nothing.
		Game.Run("click No");
		Assert.False(Game.Shows("Are you sure?"));
		Assert.Empty(Host.Events);
		// Yes deletes the progress keys such as Level but keeps both volume settings.
		Game.Run("click New game", "click Yes");
		Assert.False(PlayerPrefs.HasKey("Level"));
		Assert.Equal(new[] {30, 40},new[] {PlayerPrefs.GetInt("SoundVolume"), PlayerPrefs.GetInt("MusicVolume")});
		Assert.Equal(new[] {"LoadLevel Loc0"},Host.Events);
	}
	
	[Fact]
	public void EscapeSavesTheOptionsAndExitQuits() {
		Game.Start("LocStart");
		// The press sets music to 75, and Escape leaves options with it saved, showing the first
		// background again, before Exit quits.
		Game.Run("click Options", "mouse 500 230", "key Escape", "click ButtonExit");
		Assert.Equal(75,PlayerPrefs.GetInt("MusicVolume"));
		GUITexture[] backgrounds=Game.Get<MenuStart>("MenuStart").Background;
		Assert.True(backgrounds[0].enabled && !backgrounds[1].enabled);
		Assert.Equal(new[] {"Quit"},Host.Events);
	}
	
	[Fact]
	public void SavedProgressIsLoaded() {
		Game.Start("LocStart");
		foreach (string stat in new[] {"BonusSpeed", "ReloadSpeedBonus", "ShootAccuracy"}) {
			// Each stat is saved with value 2, and its next upgrade cost of 150 is stored under
			// the stat name with a " - cost" suffix.
			PlayerPrefs.SetInt(stat,2);
			PlayerPrefs.SetInt(stat+" - cost",150);
		}
		PlayerPrefs.SetInt("Level",4);
		PlayerPrefs.SetInt("Money",300);
		PlayerPrefs.SetString("WeaponSlot1","UMP");
		PlayerPrefs.SetString("WeaponSlot2","MP5");
		Game.Run("frames 1", "click Continue");
		BaseCharacter player=Game.Get<BaseCharacter>("BaseChar");
		// Stat index 2 is read back with value 2 and cost 150, and money and level match the saved
		// 300 and 4.
		Assert.Equal(new[] {300, 4, 2, 150},new[] {player.FreeMoney, player.Level, player.GetPlayerStat(2).BaseValue, player.GetPlayerStat(2).CostLevelUp});
		Assert.Equal("UMP",player.WeaponSlot1);
	}
	
	[Fact]
	public void LockedWeaponCannotBeChosenAndEscapeLeavesTheStore() {
		Game.NewGame();
		Game.Run("click Store", "click Textures/Weapon/Locked/UMP");
		// A locked tile shows a message and offers no slot button.
		Assert.True(Game.Shows("Weapon is locked."));
		Assert.False(Game.Shows("SLOT 1\nSELECT"));
		Game.Run("key Escape");
		// Escape in the store returns to the main menu with its Store button.
		Assert.True(Game.Shows("Store"));
	}
	
	[Fact]
	public void FingerDragsTheStoreTilesWithInertia() {
		Game.Start("LocStart");
		Host.Platform=RuntimePlatform.Android;
		Game.Run("click New game", "click Store");
		MenuMain menu=Game.Get<MenuMain>("MenuMain");
		// On Android a finger drag of 100 pixels to the left moves scrollPosition.x by at least
		// 100, and ten more frames of inertia carry it more than 100 further.
		Game.Run("drag 400 300 300 300 5");
		float dragged=menu.scrollPosition.x;
		Game.Run("frames 10");
		Assert.True(dragged>=100 && menu.scrollPosition.x>dragged+100);
	}
	
	[Fact]
	public void UpgradeIsRefusedWhenMoneyIsShort() {
		BaseCharacter player=Game.NewGame();
		// 99 is one short of the 100 cost, so money, the stat and the level all stay as they were.
		player.FreeMoney=99;
		Game.Run("click Stats", "click 1");
		Assert.Equal(new[] {99, 1, 1},new[] {player.FreeMoney, player.GetPlayerStat(0).BaseValue, player.Level});
	}
	
	[Fact]
	public void PhoneFingerSlidingOffAKeyKeepsPressingItAndOtherTapsShoot() {
		Game.Round();
		Host.Platform=RuntimePlatform.Android;
		// A finger that starts on the move key and slides away keeps moving the player.
		Game.Run("drag 120 72 300 300 30");
		Assert.True(Game.Player.position.x>1);
		// A tap elsewhere fires one MP5 round, 30 to 29.
		Game.Run("touch 400 300");
		Assert.Equal(29,Game.Get<Weapon>("MP5(Clone)").curAmmo);
	}
	
	[Fact]
	public void PauseButtonRestartAndBackToMenu() {
		Game.Round();
		// The pause button stops time and shows PlayTexture, and Restart resumes time and puts the
		// player back at the origin.
		Game.Run("key W 25", "mouse 35 445");
		Assert.Equal(0,Time.timeScale);
		Assert.Equal("PlayTexture",Game.Get<GUITexture>("PauseButton").texture.name);
		Game.Run("click Restart");
		Assert.Equal(1,Time.timeScale);
		Assert.Equal(Vector3.zero,Game.Player.position);
		// Back to menu also restores timeScale before loading Loc0.
		Game.Run("key Menu", "click Back to menu");
		Assert.Equal(1,Time.timeScale);
		Assert.Equal("LoadLevel Loc0",Host.Events.Last());
	}
	
	[Fact]
	public void ReloadIsNeverShorterThanTheMinimumAndNeedsASpareClip() {
		// A bonus of 10 would cut the reload far down, yet it stays between 0.9 and 1 s, the
		// minimum.
		Game.NewGame().GetPlayerStat("ReloadSpeedBonus").BaseValue=10;
		Game.Run("click buttonStartPic", "mouse 400 300", "key R");
		Weapon mp5=Game.Get<Weapon>("MP5(Clone)");
		Assert.InRange(mp5.CurReloadTime,0.9f,1f);
		Game.Run("frames 60");
		// With no spare clip, R starts no reload, and after one shot the ammo reads 0/29: clips
		// first, then rounds.
		mp5.curCapacityCount=0;
		Game.Run("mouse 400 300", "key R");
		Assert.Equal(0,mp5.CurReloadTime);
		Assert.Equal("0/29",Game.Ammo);
	}
	
	[Fact]
	public void AimingWhereNothingIsHitNeitherTurnsNorShoots() {
		Game.Round();
		// Without the ground the aim at this point hits nothing, so the player neither turns nor
		// fires.
		Object.DestroyImmediate(GameObject.Find("Ground"));
		Game.Player.position=new Vector3(5,0,0);
		Quaternion before=Game.Player.rotation;
		Game.Run("mouse 100 400");
		Assert.Equal(before,Game.Player.rotation);
		Assert.Equal(30,Game.Get<Weapon>("MP5(Clone)").curAmmo);
	}
	
	[Fact]
	public void WithoutAWeaponThePlayerStillMoves() {
		Game.NewGame();
		Host.Load("PlayScene0");
		// Untagging the weapon leaves the player without one, and the reload and fire keys must
		// not stop the movement.
		GameObject.FindGameObjectWithTag("Weapon").tag="Untagged";
		Game.Run("key W 25", "key R", "mouse 400 300");
		Assert.True(Game.Player.position.z>1);
	}
	
	[Fact]
	public void ShootStickAimsAtAMobInsideItsCone() {
		Game.Round();
		// The stick points about 17 degrees off the mob, inside the 15 + 5 degree cone.
		Game.Run("mouse 690 106 10", "frames 20");
		// The mob lost health, so the stick's aim was pulled onto it.
		Assert.True(Game.Mobs.Single().GetComponent<Health>().CurrentHealth<30);
	}
	
	[Fact]
	public void SolidThingsStopThePlayerAndRigidbodiesArePushed() {
		Game.Round();
		Game.Run("key S 100");
		// Walking back stops between -3.5 and -3 on z against something solid.
		Assert.InRange(Game.Player.position.z,-3.5f,-3f);
		// A side step and more walking push the door beyond -8.
		Game.Run("key A 14", "key S 150");
		Assert.True(GameObject.Find("Door").transform.position.z<-8);
	}
	
	[Fact]
	public void CameraFollowsAndTheWheelZooms() {
		Game.Round();
		// After zooming out and walking right, the camera settles between 9 and 9.2 high and
		// centred on the player's x.
		Game.Run("scroll -1", "key D 50", "frames 100");
		Vector3 cam=Camera.main.transform.position;
		Assert.InRange(cam.y,9f,9.2f);
		Assert.InRange(cam.x-Game.Player.position.x,-0.1f,0.1f);
	}
	
	[Fact]
	public void ShotgunSplitsIntoPelletsOrDealsThemAllPointBlank() {
		Game.NewGame().WeaponSlot2="SawedOff";
		Game.Run("click buttonStartPic", "frames 1");
		GameObject mob=Game.StillMob(new Vector3(0,0,1));
		Health health=mob.GetComponent<Health>();
		Game.Run("mouse 400 300");
		// At point blank the MP5 deals 12: 30 leaves 18.
		Assert.Equal(30-12,health.CurrentHealth);
		mob.transform.position=new Vector3(10,0,0);
		// From far away the SawedOff splits into 6 pellets, so shots performed become 1+6, and all
		// of them miss.
		Game.Run("key Q", "mouse 400 300", "frames 40");
		Assert.Equal(1+6,Game.Stat("ShotsPerformed"));
		mob.transform.position=new Vector3(0,0,1);
		Game.Run("mouse 400 300");
		// At point blank all 6 pellets of 8 land at once, 48, and count as 6 accurate shots.
		Assert.Equal(18-6*8,health.CurrentHealth);
		Assert.Equal(1+6,Game.Stat("ShotsAccurate"));
	}
	
	[Fact]
	public void PointBlankHitsCountOnceAndNeedNoLevelStatistic() {
		Game.Round();
		GameObject mob=Game.StillMob(new Vector3(0,0,1));
		mob.GetComponent<Health>().CurrentHealth=100;
		Game.Run("key Q", "mouse 400 300");
		Assert.Equal(new[] {1, 1},new[] {Game.Stat("ShotsPerformed"), Game.Stat("ShotsAccurate")});
		Object.Destroy(GameObject.Find("__LevelStatistic"));
		Game.Run("key Q", "mouse 400 300");
		// Without __LevelStatistic the damage still lands: HRifle 60 then MP5 12 leave 28.
		Assert.Equal(100-60-12,mob.GetComponent<Health>().CurrentHealth);
		Game.Run("key Q", "mouse 400 300");
		// The next HRifle shot of 60 destroys the mob.
		Assert.False(mob);
	}
	
	[Fact]
	public void SniperBulletHitsEachTargetOnceAndStopsAtTheGenerator() {
		Game.Round();
		GameObject first=Game.StillMob(new Vector3(0,0,6));
		// A second collider in front of the same mob: one target, hit once.
		GameObject shield=new GameObject("Shield");
		shield.AddComponent<BoxCollider>();
		shield.transform.position=new Vector3(0,0,7);
		shield.transform.parent=first.transform;
		// The copy carries the shield too and stands in front at z 4.
		GameObject second=(GameObject)Object.Instantiate(first,new Vector3(0,0,4),Quaternion.identity);
		GameObject prefab=((GameObject)Resources.Load("Weapons/HRifle")).GetComponent<Weapon>().bullet;
		GameObject shot=(GameObject)Object.Instantiate(prefab,new Vector3(0,0,9),Quaternion.LookRotation(Vector3.back));
		shot.GetComponent<AmmoData>().SetAmmoData(new Vector3(0,0,9),40,40,10,11,true);
		// 18 frames carry it past the generator but not as far as the doors.
		Game.Run("frames 18");
		// Each mob loses 10 once and the generator 300 to 290, while the player is passed
		// untouched and the bullet ends at the generator.
		Assert.Equal(new[] {20, 20, 100, 290},new[] {first, second, Game.Player.gameObject, GameObject.FindGameObjectWithTag("Generator")}.Select(o => o.GetComponent<Health>().CurrentHealth));
		Assert.False(shot);
	}
	
	[Fact]
	public void TurretShotsPassThePlayerTurretsAndGeneratorAndItsKillsPay() {
		Game.Round();
		GameObject mob=Game.StillMob(new Vector3(0,0,3));
		Health health=mob.GetComponent<Health>();
		GameObject[] turrets=GameObject.FindGameObjectsWithTag("Turret");
		turrets[0].transform.position=new Vector3(0,0,-6);
		// Only turret zero fires, from behind turret one and the player, so its shots must pass
		// both to reach the mob.
		turrets[0].GetComponent<Turret>().enabled=true;
		turrets[1].transform.position=new Vector3(0,0,-2);
		// Waits up to 200 frames for the first hit.
		for (int i=0; i<200 && health.CurrentHealth==30; i++) Game.Run("frames 1");
		Assert.InRange(health.CurrentHealth,21,25);
		Assert.Equal(new[] {100, 100, 300},new[] {turrets[1], Game.Player.gameObject, GameObject.FindGameObjectWithTag("Generator")}.Select(o => o.GetComponent<Health>().CurrentHealth));
		for (int i=0; i<400 && mob; i++) Game.Run("frames 1");
		// The turret's kill counts once and pays 10.
		Assert.Equal(new[] {1, 10},new[] {Game.Stat("KilledEnemy"), Game.Stat("EarnedMoney")});
	}
	
	[Fact]
	public void EachKillByThePlayerPaysOnceAndTheGeneratorFallingEndsTheRound() {
		Game.Round();
		Health mob=Game.Mobs.Single().GetComponent<Health>();
		Health other=((GameObject)Object.Instantiate(mob.gameObject)).GetComponent<Health>();
		mob.ApplyDamage(100,false);
		// Three blows to two mobs count as one kill of 10.
		other.ApplyDamage(100,true);
		other.ApplyDamage(100,true);
		// Destroying the generator removes it and locks the controls within a frame.
		GameObject.FindGameObjectWithTag("Generator").GetComponent<Health>().ApplyDamage(1000,false);
		Game.Run("frames 1");
		Assert.Equal(new[] {1, 10},new[] {Game.Stat("KilledEnemy"), Game.Stat("EarnedMoney")});
		Assert.Null(GameObject.FindGameObjectWithTag("Generator"));
		Assert.True(ControlsData.Locked);
	}
	
	[Fact]
	public void ResultsShowNoAccuracyWithoutShotsAndTheTimeAsMinutesAndPaddedSeconds() {
		Game.Round();
		Game.StillMob(new Vector3(0,0,12));
		Game.Run("frames 3250");
		Game.Player.GetComponent<Health>().ApplyDamage(1000,false);
		Game.Run("frames 160");
		// The round time shows minutes and seconds padded to two digits, and with no shots fired
		// the accuracy reads 0%.
		Assert.True(Game.Shows("1:05"));
		Assert.True(Game.Shows("0%"));
	}
	
	[Fact]
	public void EarnedMoneyMovesOverInTenthsThenSingleUnits() {
		Game.Round();
		Game.StillMob(new Vector3(0,0,12));
		BaseCharacter player=Game.Get<BaseCharacter>("BaseChar");
		// An earned 25 moves over as 2, a tenth rounded down, three times up to 6, then one at a
		// time from 7 to 25.
		Game.Get<LevelStatistic>("__LevelStatistic").GetLevelStat("EarnedMoney").BaseValue=25;
		Game.Player.GetComponent<Health>().ApplyDamage(1000,false);
		List<int> seen=new List<int> {0};
		for (int i=0; i<400; i++) {
			Game.Run("frames 1");
			if (player.FreeMoney!=seen.Last()) seen.Add(player.FreeMoney);
		}
		Assert.Equal(new[] {0, 2, 4, 6}.Concat(Enumerable.Range(7,19)),seen);
		// Leaving the results unlocks the controls and loads Loc0.
		Game.Run("click To main menu");
		Assert.False(ControlsData.Locked);
		Assert.Equal("LoadLevel Loc0",Host.Events.Last());
	}
	
	[Fact]
	public void SpendingTheLastBonusPlacesAMineAndHidesTheButton() {
		Game.Round();
		GUITexture button=Game.Get<GUITexture>("BonusButton");
		// Spending the only mine bonus places a Mine, hides the button and its count, and leaves
		// CurBonus at 0.
		Game.Run("bonus mine 1", "frames 25", "mouse 400 60");
		Assert.Equal("Mine(Clone)",GameObject.FindGameObjectWithTag("Item").name);
		Assert.False(button.enabled || Game.Get<GUIText>("Text").enabled);
		Assert.Equal(0,ControlsData.CurBonus);
	}
	
	[Fact]
	public void MessengerWithoutOneTimeSendsEachTimeButSkipsADestroyedReceiver() {
		Game.Start("LocStart");
		Counter target=new GameObject("Target").AddComponent<Counter>();
		Counter gone=new GameObject("Gone").AddComponent<Counter>();
		Messenger messenger=new Messenger { recivers=new[] {new ReciverObject { Reciver=target.gameObject, Action="Hit", Delay=0.5f },
			new ReciverObject { Reciver=gone.gameObject, Action="Hit", Delay=0.5f }} };
		messenger.SendMessages(target);
		// Without OneTime each call sends, so target gets two hits.
		messenger.SendMessages(target);
		// Destroyed before the 0.5 s delay ends, this receiver gets nothing.
		Object.Destroy(gone.gameObject);
		Game.Run("frames 30");
		Assert.Equal(new[] {2, 0},new[] {target.hits, gone.hits});
	}
}
