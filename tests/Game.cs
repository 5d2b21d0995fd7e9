using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Starts the example's scenes afresh and plays them with the example's commands.
/// </summary>
static class Game {
	// ControlsData's statics as the game starts, put back before each test.
	static readonly FieldInfo[] inputFields=typeof(ControlsData).GetFields(BindingFlags.Static|BindingFlags.Public);
	static readonly object[] inputStart=Array.ConvertAll(inputFields,field => field.GetValue(null));
	
	public static void Start(string scene) {
		string prefs=Path.Combine(Path.GetTempPath(),"prefs-"+Path.GetRandomFileName());
		Host.Reset(prefs);
		for (int i=0; i<inputFields.Length; i++) {
			if (!inputFields[i].IsLiteral) inputFields[i].SetValue(null,inputStart[i]);
		}
		Scenes.Register();
		Host.Load(scene);
		Host.Frame();
	}
	
	/// <summary>
	/// From the title menu with no save into Loc0; returns the new character.
	/// </summary>
	public static BaseCharacter NewGame() {
		Start("LocStart");
		Run("click New game");
		return Get<BaseCharacter>("BaseChar");
	}
	
	/// <summary>
	/// From the title menu with no save into the first frame of a round.
	/// </summary>
	public static void Round() {
		NewGame();
		Run("click buttonStartPic", "frames 1");
	}
	
	/// <summary>
	/// The first wave's mob, held still and silent at a point, and the turrets held too.
	/// </summary>
	public static GameObject StillMob(Vector3 at) {
		foreach (GameObject turret in GameObject.FindGameObjectsWithTag("Turret")) turret.GetComponent<Turret>().enabled=false;
		GameObject mob=Mobs[0];
		mob.GetComponent<Mob>().enabled=false;
		mob.transform.position=at;
		return mob;
	}
	
	public static void Run(params string[] commands) {
		foreach (string command in commands) {
			Assert.Equal("",Program.Run(command));
			Assert.DoesNotContain(Host.Events,e => e.StartsWith("Exception"));
		}
	}
	
	public static bool Shows(string text) {
		return Host.Drawn.Exists(d => d.text==text);
	}
	
	public static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
	
	public static int Stat(string name) {
		return Get<LevelStatistic>("__LevelStatistic").GetLevelStat(name).BaseValue;
	}
	
	public static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
	public static GameObject[] Mobs { get { return GameObject.FindGameObjectsWithTag("Mob"); } }
	public static string Ammo { get { return Get<GUIText>("AmmoText").text; } }
}
