// Stand-in for the Unity 3 engine: objects, components, behaviours and the transform tree.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Base of what the engine owns; a destroyed object equals null and tests false.
	/// </summary>
	public class Object {
		string _name;
		internal bool destroyed;
		
		public virtual string name { get { return _name; } set { _name=value; } }
		
		static bool Dead(Object o) { return ReferenceEquals(o,null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a,b); }
		public static bool operator !=(Object a, Object b) { return !(a==b); }
		
		internal Object Copy() { return (Object)MemberwiseClone(); }
		
		public static Object Instantiate(Object original) { return Host.Clone(original,null,Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original,position,rotation); }
		public static void Destroy(Object obj) { Destroy(obj,0f); }
		public static void Destroy(Object obj, float t) { Host.destroyQueue.Add(new KeyValuePair<Object,float>(obj,Time.time+t)); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { Host.Owner(target).kept=true; }
	}
	
	/// <summary>
	/// A scene object: name, tag, layer, its own active flag, components and a transform.
	/// </summary>
	public sealed class GameObject : Object {
		public string tag="Untagged";
		public int layer;
		internal bool activeSelf=true, kept, prefab;
		internal List<Component> components=new List<Component>();
		public readonly Transform transform;
		
		public GameObject(string name) {
			this.name=name;
			transform=new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}
		
		public bool active {
			get { return activeSelf; }
			set {
				if (activeSelf==value) return;
				activeSelf=value;
				if (value) Host.Wake(this);
				else foreach (Component c in components.ToArray()) if (c.awoken && Host.Enabled(c)) Host.Call(c,"OnDisable",null);
			}
		}
		
		public void SetActiveRecursively(bool state) {
			active=state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}
		
		internal void Attach(Component c) {
			c.gameObject=this;
			components.Add(c);
			Host.Serialize(c);
		}
		
		public T AddComponent<T>() where T : Component, new() {
			T c=new T();
			Attach(c);
			if (!prefab && activeSelf && !Host.building) Host.Wake(this);
			return c;
		}
		
		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}
		
		public T GetComponentInChildren<T>() where T : Component {
			// Inactive children and disabled components are searched too in this stub, where Unity
			// returns only active components.
			T found=GetComponent<T>();
			foreach (Transform child in transform.children) if (found==null) found=child.gameObject.GetComponentInChildren<T>();
			return found;
		}
		
		public void SendMessage(string methodName, object value=null) {
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) Host.Call(c,methodName,value);
		}
		
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		
		public static GameObject Find(string name) {
			// Compares whole names only, whereas Unity also reads a name containing / as a path
			// down the hierarchy.
			foreach (GameObject go in Host.Live()) if (go.name==name) return go;
			return null;
		}
		
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found=FindGameObjectsWithTag(tag);
			return found.Length>0 ? found[0] : null;
		}
		
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An undefined tag gives an empty array in this stub, and null from
			// FindGameObjectWithTag, where Unity throws.
			return Host.Live().FindAll(go => go.tag==tag).ToArray();
		}
	}
	
	/// <summary>
	/// A part of a GameObject; the shortcuts look on that object.
	/// </summary>
	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		
		public override string name { get { return gameObject.name; } set { gameObject.name=value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
	}
	
	/// <summary>
	/// A component that can be switched on and off; OnEnable and OnDisable follow the switch.
	/// </summary>
	public class Behaviour : Component {
		bool _enabled=true;
		
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled==value) return;
				_enabled=value;
				if (awoken && gameObject.activeSelf) Host.Call(this,value ? "OnEnable" : "OnDisable",null);
			}
		}
	}
	
	/// <summary>
	/// Base of the game's scripts; the host calls their messages by name.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c=new Coroutine { owner=this, routine=routine };
			Host.routines.Add(c);
			Host.Step(c);
			return c;
		}
	}
	
	/// <summary>
	/// A running coroutine and what it waits for.
	/// </summary>
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float until;
		internal int frame;
	}
	
	/// <summary>
	/// Suspends a coroutine for a span of game time.
	/// </summary>
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds=seconds; }
	}
	
	/// <summary>
	/// Position and rotation in a parent's space; children follow their parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation=Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children=new List<Transform>();
		
		public Vector3 position {
			get { return parentTransform==null ? localPosition : parentTransform.position+parentTransform.rotation*localPosition; }
			set { localPosition=parentTransform==null ? value : Quaternion.Inverse(parentTransform.rotation)*(value-parentTransform.position); }
		}
		
		public Quaternion rotation {
			get { return parentTransform==null ? localRotation : parentTransform.rotation*localRotation; }
			set { localRotation=parentTransform==null ? value : Quaternion.Inverse(parentTransform.rotation)*value; }
		}
		
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p=position;
				Quaternion r=rotation;
				if (parentTransform!=null) parentTransform.children.Remove(this);
				parentTransform=value;
				if (value!=null) value.children.Add(this);
				position=p;
				rotation=r;
			}
		}
		
		public Transform root { get { return parentTransform==null ? this : parentTransform.root; } }
		public Vector3 forward { get { return rotation*Vector3.forward; } }
		public Vector3 right { get { return rotation*Vector3.right; } }
		public Vector3 up { get { return rotation*Vector3.up; } }
		
		public Transform Find(string name) {
			// Searches direct children only, whereas Unity's Transform.Find also follows paths
			// containing /.
			foreach (Transform child in children) if (child.name==name) return child;
			return null;
		}
		
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn=Quaternion.AngleAxis(angle,axis);
			position=point+turn*(position-point);
			rotation=turn*rotation;
		}
	}
}
