// Stand-in for the Unity 3 engine: application, screen, time, input, saved settings, resources,
// and the holders for sound, animation and particles (no sound and no picture).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// The platforms the scripts tell apart; the host's is a desktop unless it sets another.
	/// </summary>
	public enum RuntimePlatform {WindowsPlayer, Android, IPhonePlayer}
	
	/// <summary>
	/// Level loading, quitting and URLs, reported to the host.
	/// </summary>
	public static class Application {
		public static RuntimePlatform platform { get { return Host.Platform; } }
		
		public static void LoadLevel(string name) {
			Host.pendingLevel=name;
			Host.Report("LoadLevel "+name);
		}
		
		public static void Quit() { Host.Report("Quit"); }
		public static void OpenURL(string url) { Host.Report("OpenURL "+url); }
	}
	
	/// <summary>
	/// The host's screen size in pixels.
	/// </summary>
	public static class Screen {
		public static int width { get { return Host.Width; } }
		public static int height { get { return Host.Height; } }
	}
	
	/// <summary>
	/// Game time follows timeScale; real time always advances a frame's length.
	/// </summary>
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return Host.FrameTime*timeScale; } }
		public static float timeScale=1;
		public static float realtimeSinceStartup { get; internal set; }
	}
	
	/// <summary>
	/// The keys the scripts read.
	/// </summary>
	public enum KeyCode {Escape, Menu, W, A, S, D, Q, R, T, UpArrow, DownArrow, LeftArrow, RightArrow}
	
	/// <summary>
	/// Where a finger is in its touch.
	/// </summary>
	public enum TouchPhase {Began, Moved, Stationary, Ended, Canceled}
	
	/// <summary>
	/// One finger on the screen, origin bottom left.
	/// </summary>
	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}
	
	/// <summary>
	/// Reads the input the host set; down and up are true in the one frame of the change.
	/// </summary>
	public static class Input {
		public static bool GetKey(KeyCode key) { return Host.Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.Keys.Contains(key) && !Host.lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !Host.Keys.Contains(key) && Host.lastKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return button==0 && Host.Mouse; }
		public static bool GetMouseButtonDown(int button) { return button==0 && Host.Mouse && !Host.lastMouse; }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static Touch[] touches { get { return Host.Touches.ToArray(); } }
		
		public static float GetAxis(string axisName) {
			float value;
			return Host.Axes.TryGetValue(axisName,out value) ? value : 0;
		}
	}
	
	/// <summary>
	/// Ints and strings kept in a plain text file, one "key=value" a line.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string,string> values;
		
		static Dictionary<string,string> Values {
			get {
				if (values==null) {
					values=new Dictionary<string,string>();
					if (File.Exists(Host.PrefsPath)) {
						foreach (string line in File.ReadAllLines(Host.PrefsPath)) {
							int split=line.IndexOf('=');
							if (split>0) values[line.Substring(0,split)]=line.Substring(split+1);
						}
					}
				}
				return values;
			}
		}
		
		static void Set(string key, string value) {
			Values[key]=value;
			Save();
		}
		
		static void Save() {
			List<string> lines=new List<string>();
			foreach (KeyValuePair<string,string> pair in Values) lines.Add(pair.Key+"="+pair.Value);
			File.WriteAllLines(Host.PrefsPath,lines);
		}
		
		public static int GetInt(string key) { return GetInt(key,0); }
		
		public static int GetInt(string key, int defaultValue) {
			string text;
			int value;
			return Values.TryGetValue(key,out text) && int.TryParse(text,out value) ? value : defaultValue;
		}
		
		public static string GetString(string key, string defaultValue) {
			string text;
			return Values.TryGetValue(key,out text) ? text : defaultValue;
		}
		
		public static void SetInt(string key, int value) { Set(key,value.ToString()); }
		public static void SetString(string key, string value) { Set(key,value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		
		public static void DeleteKey(string key) {
			Values.Remove(key);
			Save();
		}
		
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
	}
	
	/// <summary>
	/// What the host registered under a path.
	/// </summary>
	public static class Resources {
		public static Object Load(string path) {
			Object found;
			return Host.resources.TryGetValue(path,out found) ? found : null;
		}
	}
	
	/// <summary>
	/// A named placeholder; no sound.
	/// </summary>
	public class AudioClip : Object {}
	
	/// <summary>
	/// Holds what it was asked to play; no sound.
	/// </summary>
	public class AudioSource : Behaviour {
		public void Play() {}
		public void PlayOneShot(AudioClip clip) {}
	}
	
	/// <summary>
	/// The overall volume.
	/// </summary>
	public static class AudioListener {
		public static float volume=1;
	}
	
	/// <summary>
	/// A named placeholder.
	/// </summary>
	public class AnimationClip : Object {}
	
	/// <summary>
	/// A named placeholder.
	/// </summary>
	public class AnimationState : Object {}
	
	/// <summary>
	/// Records the clip that CrossFade set playing; no picture.
	/// </summary>
	public class Animation : Behaviour {
		string playing;
		public void CrossFade(string animation) { playing=animation; }
		public bool IsPlaying(string name) { return playing==name; }
	}
	
	/// <summary>
	/// Holds its values; no particles.
	/// </summary>
	public class ParticleEmitter : Component {
		public float maxEnergy;
	}
}
