// Stand-in for the Unity 3 engine: colliders, rigidbodies and ray casts.
namespace UnityEngine {
	/// <summary>
	/// A shape that ray casts can hit.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position,Vector3.zero); } }
	}
	
	/// <summary>
	/// A box around the object's position, not turned with it.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size=Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position+center,size); } }
	}
	
	/// <summary>
	/// How AddForce changes the velocity.
	/// </summary>
	public enum ForceMode {Force, Acceleration, Impulse, VelocityChange}
	
	/// <summary>
	/// A body that each physics step moves by its velocity, unless it is kinematic.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass=1;
		public bool isKinematic;
		
		public void AddForce(Vector3 force) { AddForce(force,ForceMode.Force); }
		
		public void AddForce(Vector3 force, ForceMode mode) {
			if (mode==ForceMode.Force || mode==ForceMode.Impulse) force/=mass;
			if (mode==ForceMode.Force || mode==ForceMode.Acceleration) force*=Host.FrameTime;
			velocity+=force;
		}
	}
	
	/// <summary>
	/// What a ray cast hit.
	/// </summary>
	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}
	
	/// <summary>
	/// Ray casts against the boxes of active objects on the layers in a mask.
	/// </summary>
	public static class Physics {
		const int DefaultLayers=~(1<<2);
		
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Raycast(new Ray(origin,direction),out hitInfo,distance,DefaultLayers);
		}
		
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo=new RaycastHit();
			float nearest=distance, at;
			foreach (GameObject go in Host.Live()) {
				if ((layerMask & (1<<go.layer))==0) continue;
				foreach (Component c in go.components) {
					Collider box=c as Collider;
					if (box!=null && box.bounds.Enters(ray,out at) && at<=nearest) {
						nearest=at;
						hitInfo.point=ray.origin+ray.direction*at;
						hitInfo.collider=box;
					}
				}
			}
			return hitInfo.collider!=null;
		}
		
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
			RaycastHit hitInfo;
			return Linecast(start,end,out hitInfo,layerMask);
		}
		
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			return Raycast(new Ray(start,end-start),out hitInfo,Vector3.Distance(start,end),layerMask);
		}
	}
}
