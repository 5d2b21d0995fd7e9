/*
 * Main resets the Host with a prefs file, switches the platform to Android when --android is
 * given, registers the scenes and runs one frame of LocStart before it reads commands. Each
 * command sets part of Host's input state (Keys, Mouse, Touches, Axes) and runs frames. It then
 * clears that state and runs one more frame so the release is seen. The loop ends at end of input
 * or once Host.Events holds "Quit", and Frames stops early on the same event.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Does Unity's part: loads LocStart, runs the frames and turns typed commands into the player's
/// input, printing after each what the last frame drew and what was reported.
/// </summary>
public static class Program {
	/// <summary>
	/// How many of Host.Events Print has already shown; Print skips events before this index.
	/// </summary>
	static int printedEvents;
	
	public static void Main(string[] args) {
		Host.Reset("PlayerPrefs.txt");
		if (args.Contains("--android")) Host.Platform=RuntimePlatform.Android;
		Scenes.Register();
		Host.Load("LocStart");
		Host.Frame();
		Print();
		string line;
		// Quit is tested before reading, so the program ends without waiting for another line.
		while (!Host.Events.Contains("Quit") && (line=Console.ReadLine())!=null) {
			Console.WriteLine("> "+line);
			string error=Run(line);
			if (error!="") Console.WriteLine(error);
			Print();
		}
	}
	
	/// <summary>
	/// Runs one command; returns what went wrong, or an empty line.
	/// </summary>
	public static string Run(string line) {
		try {
			return Command(line.Split(new char[] {' '},StringSplitOptions.RemoveEmptyEntries));
		} catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException) {
			// Missing words, bad numbers and unknown key names all return the command list instead
			// of ending the program.
			return Commands;
		}
	}
	
	static string Command(string[] word) {
		// Reads the optional count at word i, and gives 1 when that word is absent.
		Func<int,int> count=i => word.Length>i ? int.Parse(word[i]) : 1;
		switch (word.Length>0 ? word[0] : "") {
			case "frames":
				Frames(count(1));
				return "";
			case "click":
				string text=string.Join(" ",word.Skip(1));
				foreach (Drawn control in Host.Drawn) {
					if (Flat(control.text)==text) {
						// Presses the centre of the first control whose flattened text matches.
						// GUI rects start top left and the mouse bottom left, so with Height 480
						// and a rect at y 10 with height 20 the press lands at y 460.
						Press(control.rect.x+control.rect.width/2,Host.Height-control.rect.y-control.rect.height/2,1);
						return "";
					}
				}
				return "nothing drawn reads "+text;
			case "key":
				KeyCode key=(KeyCode)Enum.Parse(typeof(KeyCode),word[1]);
				int held=count(2);
				Host.Keys.Add(key);
				Frames(held);
				Host.Keys.Remove(key);
				Frames(1);
				return "";
			case "mouse":
				Press(float.Parse(word[1]),float.Parse(word[2]),count(3));
				return "";
			case "touch":
				Vector2 at=new Vector2(float.Parse(word[1]),float.Parse(word[2]));
				int frames=count(3);
				Finger(at,Vector2.zero,TouchPhase.Began);
				// For example, touch 100 200 3 gives Began, two Stationary and Ended, four frames
				// in all.
				for (int i=1; i<frames; i++) Finger(at,Vector2.zero,TouchPhase.Stationary);
				Finger(at,Vector2.zero,TouchPhase.Ended);
				return "";
			case "drag":
				Vector3 from=new Vector2(float.Parse(word[1]),float.Parse(word[2])), to=new Vector2(float.Parse(word[3]),float.Parse(word[4]));
				int steps=count(5);
				Finger(from,Vector2.zero,TouchPhase.Began);
				// Each Moved frame goes a further 1/steps of the way: from 0,0 to 10,0 in 2 steps
				// gives 5,0 and then 10,0, each with delta 5,0.
				for (int i=1; i<=steps; i++) Finger(from+(to-from)*i/steps,(to-from)/steps,TouchPhase.Moved);
				Finger(to,Vector2.zero,TouchPhase.Ended);
				return "";
			case "bonus":
				// Hands over a bonus as a pickup would; the pickups are not among the scripts.
				// A pickup comes in a frame of play, once the HUD has started and hidden the button.
				int bonuses=int.Parse(word[2]);
				// An unknown kind breaks out of the switch and so returns the command list; the
				// count has already been parsed by then.
				if (word[1]!="turret" && word[1]!="mine") break;
				GameObject button=GameObject.FindGameObjectWithTag("BonusButton");
				if (!button) return "no bonus button in this scene";
				Frames(1);
				ControlsData.CurBonus=word[1]=="turret" ? ControlsData.TurretBonus : ControlsData.MineBonus;
				ControlsData.BonusCount=bonuses;
				GUIText label=button.transform.Find("Text").GetComponent<GUIText>();
				button.GetComponent<GUITexture>().enabled=label.enabled=true;
				label.text="X"+bonuses;
				return "";
			case "scroll":
				Host.Axes["Mouse ScrollWheel"]=float.Parse(word[1]);
				Frames(1);
				Host.Axes.Clear();
				return "";
		}
		return Commands;
	}
	
	const string Commands="commands: frames N, click TEXT, key NAME [N], mouse X Y [N], touch X Y [N], drag X1 Y1 X2 Y2 [N], bonus turret|mine N, scroll V";
	
	/// <summary>
	/// One frame with the first finger, id 0, at a point.
	/// </summary>
	static void Finger(Vector2 position, Vector2 delta, TouchPhase phase) {
		Host.Touches.Add(new Touch { fingerId=0, position=position, deltaPosition=delta, phase=phase });
		Frames(1);
		Host.Touches.Clear();
	}
	
	static void Press(float x, float y, int frames) {
		Host.MousePosition=new Vector3(x,y,0);
		Host.Mouse=true;
		Frames(frames);
		Host.Mouse=false;
		Frames(1);
	}
	
	static void Frames(int count) {
		for (int i=0; i<count && !Host.Events.Contains("Quit"); i++) Host.Frame();
	}
	
	/// <summary>
	/// Collapses runs of spaces and newlines, so a label drawn over two lines matches click text
	/// typed on one line.
	/// </summary>
	static string Flat(string text) {
		return string.Join(" ",text.Split(new char[] {' ', '\n'},StringSplitOptions.RemoveEmptyEntries));
	}
	
	static void Print() {
		Console.WriteLine("gui: "+string.Join(" | ",Host.Drawn.Where(d => d.text!="").Select(d => d.kind+" "+Flat(d.text))));
		Console.WriteLine("texts: "+string.Join(" | ",Scenes.Texts.Where(t => t && t.enabled && t.gameObject.active).Select(t => t.name+" "+Flat(t.text))));
		GameObject player=GameObject.FindGameObjectWithTag("Player");
		if (player) Console.WriteLine("player: "+player.transform.position);
		foreach (string reported in Host.Events.Skip(printedEvents)) Console.WriteLine("event: "+reported);
		printedEvents=Host.Events.Count;
	}
}
