/*
 * Draws a centred box of five stacked buttons with OnGUI whenever ControlsManager enables this
 * component during a pause. The buttons resume, restart, open the social dashboard, return to the
 * menu scene or quit.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	private Rect menuPos;
	private float buttonHeight;
	private float buttonDist;
	private float buttonWidth;
	
	private ControlsManager controls;
	// Use this for initialization
	void Start () {
		controls=gameObject.GetComponent<ControlsManager>();
		buttonHeight=Screen.height/7;
		buttonDist=Screen.height/50;
		// The menu holds five buttons and six gaps. For example, a 700-pixel screen gives buttons
		// 100 tall, gaps of 14 and a menu 584 tall.
		float height=(buttonDist*6)+buttonHeight*5;
		buttonWidth=Screen.width/2;
		menuPos=new Rect(Screen.width/2-buttonWidth/2-buttonDist,Screen.height/2-height/2,buttonWidth+buttonDist*2,height);
	}
	
	void OnGUI() {
		GUI.Box(menuPos,string.Empty);
		if (GUI.Button(new Rect(menuPos.x+buttonDist,menuPos.y+buttonDist,menuPos.width-buttonDist*2,buttonHeight),"Continue")) {
			controls.SetPause(false);
		}
		// Button n, counting from 1, sits n gaps plus n-1 button heights below the top of the box.
		if (GUI.Button(new Rect(menuPos.x+buttonDist,menuPos.y+buttonDist*2+buttonHeight,menuPos.width-buttonDist*2,buttonHeight),"Restart")) {
			Camera.main.GetComponent<MenuAfterGame>().ResetLevel();
			controls.SetPause(false);
			enabled=false;
		}
		if (GUI.Button(new Rect(menuPos.x+buttonDist,menuPos.y+buttonDist*3+buttonHeight*2,menuPos.width-buttonDist*2,buttonHeight),"Social")) {
			OpenFeint.LaunchDashboard();
		}
		if (GUI.Button(new Rect(menuPos.x+buttonDist,menuPos.y+buttonDist*4+buttonHeight*3,menuPos.width-buttonDist*2,buttonHeight),"Back to menu")) {
			// timeScale is global and still 0 at this point, so it is restored before the menu
			// scene loads.
			Time.timeScale=1;
			Application.LoadLevel("Loc0");
		}
		if (GUI.Button(new Rect(menuPos.x+buttonDist,menuPos.y+buttonDist*5+buttonHeight*4,menuPos.width-buttonDist*2,buttonHeight),"Quit game")) {
			Application.Quit();
		}
	}
}
