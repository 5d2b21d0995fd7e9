/*
 * Moves this object once at start so that its child named "Aligner" sits on a chosen corner, or
 * the center, of the HUD camera's screen. The child is used as the anchor, and the whole object is
 * shifted by the child's distance from that screen point.
 */
using UnityEngine;

public class Aligner : MonoBehaviour {
	public enum Aligns {DownLeft, DownRight, TopLeft, TopRight, Center}
	public Aligns align;
	// Use this for initialization
	void Start () {
		Camera camera=GameObject.FindGameObjectWithTag("HUDCamera").camera;
		Transform aligner=transform.Find("Aligner");
		Vector3 target=Vector3.zero;
		
		switch (align) {
			case Aligns.DownLeft:
				target=camera.ScreenToWorldPoint(new Vector3(0,0,Vector3.Distance(aligner.position,camera.transform.position)));
			break;
			case Aligns.DownRight:
				target=camera.ScreenToWorldPoint(new Vector3(Screen.width,0,Vector3.Distance(aligner.position,camera.transform.position)));
			break;
			case Aligns.Center:
				target=camera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,Vector3.Distance(aligner.position,camera.transform.position)));
			break;
			case Aligns.TopLeft:
				target=camera.ScreenToWorldPoint(new Vector3(0,Screen.height,Vector3.Distance(aligner.position,camera.transform.position)));
			break;
			case Aligns.TopRight:
				target=camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,Vector3.Distance(aligner.position,camera.transform.position)));
			break;
			default:
			break;
		}
		// Subtracting child minus target moves the child onto the target. For example, a child at
		// (2,1) and a target at (5,3) give an offset of (-3,-2), so the object moves by (+3,+2).
		Vector3 offset=new Vector3(aligner.position.x-target.x,aligner.position.y-target.y,aligner.position.z-target.z);
		transform.position-=offset;
	}
}
