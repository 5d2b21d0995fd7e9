using UnityEngine;

/// <summary>
/// Shows a newly unlocked weapon in the middle of the screen for a few seconds, then goes away.
/// </summary>
public class UnlockWeaponAnim : MonoBehaviour {
	public float showTime=3f;
	private Texture picture;
	
	public void SetName(string path) {
		picture=Resources.Load(path) as Texture;
		Destroy(gameObject,showTime);
	}
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height/2),picture);
	}
}
