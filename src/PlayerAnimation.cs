using UnityEngine;

/// <summary>
/// Plays "run" while the player moves and "idle" while it stands.
/// </summary>
public class PlayerAnimation : MonoBehaviour {
	private Vector3 lastPosition;
	
	public void Proceed() {
		animation.CrossFade(transform.position!=lastPosition ? "run" : "idle");
		lastPosition=transform.position;
	}
}
