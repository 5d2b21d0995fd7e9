// Stand-in for the Unity 3 engine: orthographic cameras.
namespace UnityEngine {
	/// <summary>
	/// Projects orthographically along its rotation, orthographicSize world units over half the
	/// screen height; screen points have their origin bottom left and z as depth.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize=5;
		
		public static Camera main {
			get {
				foreach (GameObject go in Host.Live()) {
					Camera cam=go.camera;
					if (go.tag=="MainCamera" && cam!=null && cam.enabled) return cam;
				}
				return null;
			}
		}
		
		float UnitsPerPixel { get { return orthographicSize*2/Screen.height; } }
		
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float k=UnitsPerPixel;
			return transform.position+transform.right*((position.x-Screen.width/2f)*k)+transform.up*((position.y-Screen.height/2f)*k)+transform.forward*position.z;
		}
		
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(new Vector3(position.x,position.y,0)),transform.forward);
		}
		
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d=position-transform.position;
			float k=UnitsPerPixel;
			return new Vector3(Vector3.Dot(d,transform.right)/k+Screen.width/2f,Vector3.Dot(d,transform.up)/k+Screen.height/2f,Vector3.Dot(d,transform.forward));
		}
	}
}
