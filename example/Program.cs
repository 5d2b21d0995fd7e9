using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Does Unity's part: loads LocStart, runs the frames and turns typed commands into the player's
/// input, printing after each what the last frame drew and what was reported.
/// </summary>
public static class Program {
	static int printedEvents;
	
	public static void Main(string[] args) {
		Host.Reset("PlayerPrefs.txt");
		if (args.Contains("--android")) Host.Platform=RuntimePlatform.Android;
		Scenes.Register();
		Host.Load("LocStart");
		Host.Frame();
		Print();
		string line;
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
		string[] word=line.Split(new char[] {' '},StringSplitOptions.RemoveEmptyEntries);
		Func<int,int> count=i => word.Length>i ? int.Parse(word[i]) : 1;
		switch (word.Length>0 ? word[0] : "") {
			case "frames":
				Frames(count(1));
				return "";
			case "click":
				string text=string.Join(" ",word.Skip(1));
				foreach (Drawn control in Host.Drawn) {
					if (Flat(control.text)==text) {
						Press(control.rect.x+control.rect.width/2,Host.Height-control.rect.y-control.rect.height/2,1);
						return "";
					}
				}
				return "nothing drawn reads "+text;
			case "key":
				KeyCode key=(KeyCode)Enum.Parse(typeof(KeyCode),word[1]);
				Host.Keys.Add(key);
				Frames(count(2));
				Host.Keys.Remove(key);
				Frames(1);
				return "";
			case "mouse":
				Press(float.Parse(word[1]),float.Parse(word[2]),count(3));
				return "";
			case "touch":
				// Finger ids start at 1, since ControlsData.LastTap 0 means no finger holds a key.
				Touch touch=new Touch { fingerId=1, position=new Vector2(float.Parse(word[1]),float.Parse(word[2])), phase=TouchPhase.Began };
				for (int i=0; i<count(3); i++) {
					Host.Touches.Add(touch);
					Frames(1);
					Host.Touches.Clear();
					touch.phase=TouchPhase.Stationary;
				}
				touch.phase=TouchPhase.Ended;
				Host.Touches.Add(touch);
				Frames(1);
				Host.Touches.Clear();
				return "";
			case "scroll":
				Host.Axes["Mouse ScrollWheel"]=float.Parse(word[1]);
				Frames(1);
				Host.Axes.Clear();
				return "";
		}
		return "commands: frames N, click TEXT, key NAME [N], mouse X Y [N], touch X Y [N], scroll V";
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
