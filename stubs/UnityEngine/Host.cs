// Stand-in for the Unity 3 engine: the host's side, not Unity API. The host registers scenes,
// prefabs and resources, loads a level, sets input, screen and platform, runs frames and reads
// what the last frame drew and what was reported.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Runs the scripts as the engine would: Awake, OnEnable, Start, FixedUpdate, Update,
	/// coroutines and OnGUI, then destroys and loads levels at the end of the frame.
	/// </summary>
	public static class Host {
		public const float FrameTime=0.02f;
		public static int Width=800, Height=480;
		public static RuntimePlatform Platform;
		public static string PrefsPath="PlayerPrefs.txt";
		
		public static HashSet<KeyCode> Keys=new HashSet<KeyCode>();
		public static bool Mouse;
		public static Vector3 MousePosition;
		public static List<Touch> Touches=new List<Touch>();
		public static Dictionary<string,float> Axes=new Dictionary<string,float>();
		internal static HashSet<KeyCode> lastKeys=new HashSet<KeyCode>();
		internal static bool lastMouse;
		internal static Vector2? click;
		
		public static List<string> Events=new List<string>();
		internal static List<Drawn> drawn=new List<Drawn>();
		
		internal static List<GameObject> objects=new List<GameObject>();
		internal static Dictionary<string,Object> resources=new Dictionary<string,Object>();
		static Dictionary<string,Action> scenes=new Dictionary<string,Action>();
		internal static List<Coroutine> routines=new List<Coroutine>();
		internal static List<KeyValuePair<Object,float>> destroyQueue=new List<KeyValuePair<Object,float>>();
		internal static string pendingLevel;
		internal static bool building;
		static int frame;
		static Dictionary<string,MethodInfo> methods=new Dictionary<string,MethodInfo>();
		
		/// <summary>
		/// What OnGUI drew in the last frame.
		/// </summary>
		public static List<Drawn> Drawn { get { return drawn; } }
		
		public static void Scene(string name, Action build) { scenes[name]=build; }
		
		public static void Resource(string path, Object asset) {
			if (asset is GameObject) Prefab((GameObject)asset);
			resources[path]=asset;
		}
		
		/// <summary>
		/// Takes an object and its children out of the scene: it is never updated, only cloned.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			go.prefab=true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}
		
		public static void Report(string what) { Events.Add(what); }
		
		/// <summary>
		/// Destroys every object that DontDestroyOnLoad did not keep and builds the scene, then
		/// wakes what it made.
		/// </summary>
		public static void Load(string name) {
			pendingLevel=null;
			foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.kept) DestroyNow(go);
			building=true;
			try { scenes[name](); } finally { building=false; }
			foreach (GameObject go in objects.ToArray()) if (go.activeSelf) Wake(go);
		}
		
		public static void Frame() {
			frame++;
			Time.time+=Time.deltaTime;
			Time.realtimeSinceStartup+=FrameTime;
			click=null;
			if (Mouse && !lastMouse) click=new Vector2(MousePosition.x,Height-MousePosition.y);
			foreach (Touch touch in Touches) if (touch.phase==TouchPhase.Began) click=new Vector2(touch.position.x,Height-touch.position.y);
			if (Time.timeScale>0) {
				Each("FixedUpdate");
				foreach (GameObject go in Live()) {
					Rigidbody body=go.rigidbody;
					if (body!=null && !body.isKinematic) go.transform.position+=body.velocity*Time.deltaTime;
				}
			}
			Each("Update");
			foreach (Coroutine routine in routines.ToArray()) {
				if (!routine.owner) routines.Remove(routine);
				else if (routine.owner.gameObject.activeSelf && routine.frame<frame && Time.time+0.0001f>=routine.until) Step(routine);
			}
			drawn=new List<Drawn>();
			GUI.Reset();
			Each("OnGUI");
			foreach (KeyValuePair<Object,float> entry in destroyQueue.ToArray()) {
				if (entry.Value<=Time.time+0.0001f) {
					destroyQueue.Remove(entry);
					DestroyNow(entry.Key);
				}
			}
			if (pendingLevel!=null) Load(pendingLevel);
			lastKeys=new HashSet<KeyCode>(Keys);
			lastMouse=Mouse;
		}
		
		/// <summary>
		/// Empties the engine for a fresh start: objects, resources, scenes, time, input and the
		/// settings file that PlayerPrefs reads.
		/// </summary>
		public static void Reset(string prefsPath) {
			objects.Clear();
			resources.Clear();
			scenes.Clear();
			routines.Clear();
			destroyQueue.Clear();
			Events.Clear();
			drawn.Clear();
			Keys.Clear();
			lastKeys.Clear();
			Touches.Clear();
			Axes.Clear();
			Mouse=lastMouse=false;
			pendingLevel=null;
			Platform=RuntimePlatform.WindowsPlayer;
			Width=800;
			Height=480;
			MousePosition=new Vector3(Width/2,Height/2,0);
			Time.time=Time.realtimeSinceStartup=0;
			Time.timeScale=1;
			Random.source=new System.Random(1);
			PrefsPath=prefsPath;
			PlayerPrefs.values=null;
		}
		
		internal static List<GameObject> Live() { return objects.FindAll(go => go.activeSelf && !go.destroyed); }
		
		internal static GameObject Owner(Object target) { return target is Component ? ((Component)target).gameObject : (GameObject)target; }
		
		internal static bool Enabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).enabled; }
		
		/// <summary>
		/// Awake for each component not yet awake, then OnEnable for the enabled ones.
		/// </summary>
		internal static void Wake(GameObject go) {
			List<Component> woken=new List<Component>();
			foreach (Component c in go.components.ToArray()) {
				if (c.awoken || c.destroyed) continue;
				c.awoken=true;
				woken.Add(c);
				Call(c,"Awake",null);
			}
			foreach (Component c in woken) if (Enabled(c) && !c.destroyed) Call(c,"OnEnable",null);
		}
		
		static void Each(string message) {
			foreach (GameObject go in Live()) {
				foreach (Component c in go.components.ToArray()) {
					if (!(c is MonoBehaviour) || !c.awoken || c.destroyed || !Enabled(c) || !go.activeSelf) continue;
					if (!c.started) {
						c.started=true;
						Call(c,"Start",null);
					}
					Call(c,message,null);
				}
			}
		}
		
		/// <summary>
		/// Calls a script's method by name, public or not, with its argument when it takes one;
		/// an exception is reported and the frame goes on, as in the engine.
		/// </summary>
		internal static void Call(Component c, string name, object arg) {
			MethodInfo method;
			string key=c.GetType().FullName+"."+name;
			if (!methods.TryGetValue(key,out method)) {
				for (Type t=c.GetType(); method==null && t!=typeof(MonoBehaviour) && t!=null; t=t.BaseType) {
					method=t.GetMethod(name,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
				}
				methods[key]=method;
			}
			if (method==null) return;
			try {
				method.Invoke(c,method.GetParameters().Length==0 ? null : new object[] {arg});
			} catch (TargetInvocationException e) {
				Report("Exception in "+key+": "+e.InnerException);
			}
		}
		
		internal static void Step(Coroutine routine) {
			bool more;
			try {
				more=routine.routine.MoveNext();
			} catch (Exception e) {
				Report("Exception in coroutine: "+e);
				more=false;
			}
			if (!more) {
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait=routine.routine.Current as WaitForSeconds;
			routine.frame=frame;
			routine.until=wait!=null ? Time.time+wait.seconds : 0;
		}
		
		/// <summary>
		/// As the engine's serializer leaves a new component: null public arrays empty, null
		/// styles, offsets and [Serializable] classes as new instances.
		/// </summary>
		internal static void Serialize(object target) {
			foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance|BindingFlags.Public)) {
				Type type=field.FieldType;
				if (field.GetValue(target)!=null) continue;
				if (type.IsArray && type.GetArrayRank()==1) {
					field.SetValue(target,Array.CreateInstance(type.GetElementType(),0));
				} else if (type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute),false)
				           && type.Assembly!=typeof(object).Assembly && type.GetConstructor(Type.EmptyTypes)!=null) {
					object value=Activator.CreateInstance(type);
					Serialize(value);
					field.SetValue(target,value);
				}
			}
		}
		
		/// <summary>
		/// Copies an object with its children and components; references inside the original
		/// point into the copy.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			Dictionary<Object,Object> map=new Dictionary<Object,Object>();
			GameObject copy=CopyTree(Owner(original),map);
			copy.name+="(Clone)";
			if (position.HasValue) {
				copy.transform.position=position.Value;
				copy.transform.rotation=rotation;
			}
			foreach (Object made in map.Values) {
				for (Type t=made.GetType(); made is Component && t!=typeof(Component); t=t.BaseType) {
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly)) {
						field.SetValue(made,Remap(field.GetValue(made),map));
					}
				}
			}
			if (!building) foreach (Object made in map.Values) if (made is GameObject && ((GameObject)made).activeSelf) Wake((GameObject)made);
			return map[original];
		}
		
		static GameObject CopyTree(GameObject source, Dictionary<Object,Object> map) {
			GameObject go=new GameObject(source.name) { tag=source.tag, layer=source.layer, activeSelf=source.activeSelf };
			map[source]=go;
			map[source.transform]=go.transform;
			go.transform.localPosition=source.transform.localPosition;
			go.transform.localRotation=source.transform.localRotation;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component made=(Component)c.Copy();
				made.gameObject=go;
				made.awoken=made.started=false;
				go.components.Add(made);
				map[c]=made;
			}
			foreach (Transform child in source.transform.children) {
				Transform made=CopyTree(child.gameObject,map).transform;
				made.parentTransform=go.transform;
				go.transform.children.Add(made);
			}
			return go;
		}
		
		static object Remap(object value, Dictionary<Object,Object> map) {
			Object found;
			if (value is Object && map.TryGetValue((Object)value,out found)) return found;
			Array array=value as Array;
			if (array==null || array.Rank!=1) return value;
			array=(Array)array.Clone();
			for (int i=0; i<array.Length; i++) array.SetValue(Remap(array.GetValue(i),map),i);
			return array;
		}
		
		/// <summary>
		/// Destroys an object and its children, or one component, at once; OnDestroy is called.
		/// </summary>
		internal static void DestroyNow(Object target) {
			if (!target) return;
			Component part=target as Component;
			if (part!=null && !(part is Transform)) {
				part.gameObject.components.Remove(part);
				Finish(part);
				return;
			}
			GameObject go=Owner(target);
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.transform.parent=null;
			go.destroyed=true;
			foreach (Component c in go.components) Finish(c);
			objects.Remove(go);
		}
		
		static void Finish(Component c) {
			c.destroyed=true;
			if (c.awoken) Call(c,"OnDestroy",null);
		}
	}
}
