/*
 * Plays each job end to end as a player would: a test starts the title scene, a new game or a
 * round, and then feeds Game.Run scripted clicks, keys, mouse presses and frame counts. It then
 * checks what the screen shows, what PlayerPrefs holds and the ordered Host.Events log. The tests
 * share global state such as PlayerPrefs, Time.timeScale and ControlsData, so each one opens with
 * its own Game.Start, Game.NewGame or Game.Round. Counter, at the end, is the receiver whose hits
 * the Messenger test counts.
 */
using UnityEngine;
using System.Linq;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, on its main path, played as a player would.
/// </summary>
public class JobTests {
	[Fact]
	public void TitleMenuSavesTheVolumesAndStartsANewGame() {
		Game.Start("LocStart");
		// On a first start the title menu must not offer Continue.
		Assert.False(Game.Shows("Continue"));
		// The press on the options screen moves a volume slider, which the next check expects to
		// read 25%.
		Game.Run("click Options", "mouse 300 360");
		Assert.True(Game.Shows("25%"));
		// Leaving options has to save the volume before New game loads the first location.
		Game.Run("click ButtonBack", "click Social", "frames 100", "click New game");
		Assert.Equal(25,PlayerPrefs.GetInt("SoundVolume"));
		// Events are compared in order: Social launches the dashboard before New game initialises
		// achievements and loads Loc0.
		Assert.Equal(new[] {"OpenFeint.LaunchDashboard", "Achievements.Init", "LoadLevel Loc0"},Host.Events);
	}
	
	[Fact]
	public void OneCharacterIsKeptWithDefaultSlotsAndSaved() {
		BaseCharacter player=Game.NewGame();
		// A new game arms MP5 in slot one and HRifle in slot two.
		Assert.Equal(new[] {"MP5", "HRifle"},new[] {player.WeaponSlot1, player.WeaponSlot2});
		// The round trip through Stats is what leaves the level and the slots in PlayerPrefs here.
		Game.Run("click Stats", "click Back to main");
		Assert.Equal(1,PlayerPrefs.GetInt("Level"));
		Assert.Equal("HRifle",PlayerPrefs.GetString("WeaponSlot2",""));
		Game.Run("click BACK", "click Continue");
		// Assert.Same proves Continue keeps the very BaseCharacter object rather than building a
		// new one.
		Assert.Same(player,Game.Get<BaseCharacter>("BaseChar"));
	}
	
	[Fact]
	public void StoreSwapsTheShownWeaponIntoSlotOne() {
		Game.NewGame();
		// Picking HRifle for slot one swaps the slots, so MP5 moves to slot two instead of
		// appearing twice.
		Game.Run("click Store", "click Textures/Weapon/HRifle", "click SLOT 1 SELECT", "click Back to main");
		Assert.Equal("HRifle",PlayerPrefs.GetString("WeaponSlot1",""));
		Assert.Equal("MP5",PlayerPrefs.GetString("WeaponSlot2",""));
		Assert.True(Game.Shows("Store"));
	}
	
	[Fact]
	public void StatsUpgradeSpendsMoneyAndUnlocksAWeapon() {
		BaseCharacter player=Game.NewGame();
		// 150 covers one upgrade costing 100 and leaves 50.
		player.FreeMoney=150;
		// Button 1 raises BonusSpeed from 1 to 2, and the character level from 1 to 2 with it.
		Game.Run("click Stats", "click 1", "frames 1");
		Assert.Equal(50,player.FreeMoney);
		Assert.Equal(2,player.GetPlayerStat("BonusSpeed").BaseValue);
		Assert.Equal(2,player.Level);
		// The level-up shows the UMP unlock picture, which is gone again within 150 frames.
		Assert.True(Game.Shows("Textures/Weapon/UMP"));
		Game.Run("frames 150");
		Assert.False(Game.Shows("Textures/Weapon/UMP"));
	}
	
	[Fact]
	public void StartButtonShowsALoadingImageAndLoadsTheRound() {
		Game.NewGame();
		// Social comes first, so the dashboard launch falls between the two LoadLevel events.
		Game.Run("click Social", "click buttonStartPic");
		// Either loading picture may be chosen, so both are accepted.
		Assert.True(Game.Shows("Loading0") || Game.Shows("Loading1"));
		Assert.Equal(new[] {"LoadLevel Loc0", "OpenFeint.LaunchDashboard", "LoadLevel PlayScene0"},Host.Events);
		Assert.NotNull(GameObject.Find("__GameMaster"));
	}
	
	[Fact]
	public void KeysAndHudButtonsDriveThePlayer() {
		Game.Round();
		// Holding W for 25 frames moves the player forward along z.
		Game.Run("key W 25");
		Assert.True(Game.Player.position.z>1);
		// Holding the mouse on this HUD point for 25 frames moves the player along positive x.
		Game.Run("mouse 120 72 25");
		Assert.True(Game.Player.position.x>1);
		// This HUD press switches to the HRifle: the MP5 clone is removed and the ammo reads 4/5,
		// spare clips first.
		Game.Run("mouse 700 417");
		Assert.Equal("4/5",Game.Ammo);
		Assert.True(GameObject.Find("HRifle(Clone)") && !GameObject.Find("MP5(Clone)"));
		// One shot, then this press starts a reload, so the ammo text reads Reloading.
		Game.Run("mouse 400 300", "frames 25", "mouse 555 435");
		Assert.Equal("Reloading",Game.Ammo);
	}
	
	[Fact]
	public void PauseStopsTimeUntilEscape() {
		Game.Round();
		// The menu key pauses with timeScale 0, and movement keys change nothing until Escape
		// restores 1.
		Game.Run("key Menu");
		Assert.Equal(0,Time.timeScale);
		Assert.True(Game.Shows("Continue"));
		Vector3 before=Game.Player.position;
		Game.Run("key W 10");
		Assert.Equal(before,Game.Player.position);
		Game.Run("key Escape");
		Assert.Equal(1,Time.timeScale);
		Assert.False(Game.Shows("Continue"));
		Game.Run("key Menu", "click Quit game");
		Assert.Equal("Quit",Host.Events.Last());
	}
	
	[Fact]
	public void PlayerMovesShootsAndReloads() {
		Game.Round();
		// Keys in Host.Keys stay held across frames until the set is cleared.
		Host.Keys.Add(KeyCode.W);
		Game.Run("frames 50");
		Assert.True(GameObject.Find("Model").animation.IsPlaying("run"));
		Host.Keys.Clear();
		Game.Run("frames 1");
		Assert.True(GameObject.Find("Model").animation.IsPlaying("idle"));
		Assert.InRange(Game.Player.position.z,3.4f,3.6f);
		// One shot every RateOfFire (0.1 s), that is every fifth or sixth frame.
		Game.Run("mouse 400 300 30");
		Assert.InRange(Game.Get<Weapon>("MP5(Clone)").curAmmo,24,25);
		Game.Run("key R");
		// The reload has barely started, so its timer lies between 1.7 and 1.8 s.
		Assert.InRange(Game.Get<Weapon>("MP5(Clone)").CurReloadTime,1.7f,1.8f);
		Assert.Equal("Reloading",Game.Ammo);
		Assert.Equal(1,Game.Get<GUITexture>("SwitchWeapon").color.r);
		Game.Run("frames 90");
		// After 90 frames the reload is done: 3 spare clips and 30 rounds in the clip.
		Assert.Equal("3/30",Game.Ammo);
		// The mobs' fire has hit the player by now: the bar is as green as the health is full.
		Assert.Equal(Game.Player.GetComponent<Health>().CurrentHealth/100f,Game.Get<GUIText>("HPBar").material.color.g,3);
	}
	
	[Fact]
	public void PlayerBulletsKillMobsWhichPay() {
		Game.Round();
		Game.Run("mouse 708 106 50");
		Assert.True(Game.Stat("KilledEnemy")>0);
		// Each kill pays 10, so earned money is ten times the kill count.
		Assert.Equal(10*Game.Stat("KilledEnemy"),Game.Stat("EarnedMoney"));
		Assert.Equal("$"+Game.Stat("EarnedMoney"),Game.Get<GUIText>("MoneyText").text);
		// At least one shot hit and at least one missed.
		Assert.InRange(Game.Stat("ShotsAccurate"),1,Game.Stat("ShotsPerformed")-1);
	}
	
	[Fact]
	public void NextWaveComesWhenNoMobIsLeft() {
		Game.Round();
		SpawnController spawner=Game.Get<SpawnController>("__GameMaster");
		Assert.Equal(1,spawner.CurWave);
		// Ending the only mob of wave one brings wave two with two mobs within two frames.
		Game.Mobs.Single().GetComponent<Health>().ApplyDamage(100,true);
		Game.Run("frames 2");
		Assert.Equal(2,spawner.CurWave);
		Assert.Equal(2,Game.Mobs.Length);
	}
	
	[Fact]
	public void FallingToTheMobsShowsTheResultsAndPlayAgainRebuilds() {
		Game.Round();
		Game.Run("mouse 708 106 50", "key W 100");
		// Polls in steps of 5 frames, 1500 frames at most, until ControlsData.Locked marks the
		// round as over.
		for (int i=0; i<300 && !ControlsData.Locked; i++) Game.Run("frames 5");
		Assert.True(ControlsData.Locked);
		int earned=Game.Stat("EarnedMoney");
		Assert.True(earned>0);
		Game.Run("frames 100");
		Assert.Equal(earned,PlayerPrefs.GetInt("Money"));
		Game.Run("frames 250");
		// The results count the kills, shown as the earned money over 10.
		Assert.True(Game.Shows((earned/10).ToString()));
		Assert.Equal(earned,Game.Get<BaseCharacter>("BaseChar").FreeMoney);
		// Play again hides the results, restores full health and the origin, and after a frame
		// leaves exactly one generator.
		Game.Run("click Play again");
		Assert.False(Camera.main.GetComponent<MenuAfterGame>().enabled);
		Assert.Equal(100,Game.Player.GetComponent<Health>().CurrentHealth);
		Assert.Equal(Vector3.zero,Game.Player.position);
		Game.Run("frames 1");
		Assert.Single(GameObject.FindGameObjectsWithTag("Generator"));
	}
	
	[Fact]
	public void BonusPlacesATurretInFrontOfThePlayer() {
		Game.Round();
		// Three turret bonuses are given, and the press near the top middle spends one, leaving
		// X2.
		Game.Run("bonus turret 3", "frames 25", "mouse 400 60");
		Assert.Equal(Game.Player.position+Game.Player.forward,GameObject.FindGameObjectWithTag("Item").transform.position);
		Assert.Equal("X2",Game.Get<GUIText>("Text").text);
	}
	
	[Fact]
	public void AlignerPutsTheHudGroupsOnTheScreenCorners() {
		Game.Round();
		Camera hud=GameObject.FindGameObjectWithTag("HUDCamera").camera;
		GameObject top=new GameObject("Top");
		// A new TopRight Aligner with a child at (0,-100,10) must bring that child onto the top
		// right corner (800,480) after one frame.
		top.AddComponent<Aligner>().align=Aligner.Aligns.TopRight;
		Transform aligner=new GameObject("Aligner").transform;
		aligner.position=new Vector3(0,-100,10);
		aligner.parent=top.transform;
		Game.Run("frames 1");
		Assert.True(Vector2.Distance(hud.WorldToScreenPoint(aligner.position),new Vector2(800,480))<0.01f);
		// The move pad and shoot stick groups sit on the bottom left and bottom right corners.
		Vector3 left=hud.WorldToScreenPoint(GameObject.Find("MovePad").transform.Find("Aligner").position);
		Vector3 right=hud.WorldToScreenPoint(GameObject.Find("ShootJoystick").transform.Find("Aligner").position);
		Assert.True(Vector2.Distance(left,new Vector2(0,0))<0.01f);
		Assert.True(Vector2.Distance(right,new Vector2(800,0))<0.01f);
	}
	
	[Fact]
	public void MessengerSendsAfterTheDelayOnlyOnce() {
		Game.Start("LocStart");
		Counter target=new GameObject("Target").AddComponent<Counter>();
		// With OneTime, two sends give one Hit, and 45 frames are still short of the 1 s delay.
		Messenger messenger=new Messenger { OneTime=true, recivers=new[] {new ReciverObject { Reciver=target.gameObject, Action="Hit", Delay=1 }} };
		messenger.SendMessages(target);
		messenger.SendMessages(target);
		Game.Run("frames 45");
		Assert.Equal(0,target.hits);
		Game.Run("frames 100");
		Assert.Equal(1,target.hits);
	}
}

/// <summary>
/// Counts the messages it receives.
/// </summary>
public class Counter : MonoBehaviour {
	/// <summary>
	/// Number of Hit messages received.
	/// </summary>
	public int hits;
	
	/// <summary>
	/// Reached by name through Messenger, so the Action string must match it exactly.
	/// </summary>
	void Hit() {
		hits++;
	}
}
