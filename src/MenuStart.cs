/*
 * Draws a menu of three pages with immediate-mode GUI: main, options, and a tutorial page with
 * only a Back button. Each OnGUI call picks the page from _curMenu. Start sizes the backgrounds
 * and buttons from the screen and reads the stored volumes from PlayerPrefs. The options page
 * edits the volumes as slider fractions and writes them back as whole percentages when the player
 * leaves by Back or Escape. A new game with a saved Level clears guiActive, which makes OnGUI
 * overlay a confirmation window; confirming wipes PlayerPrefs, keeps the two volumes, and loads
 * Loc0.
 */
using UnityEngine;
using System.Collections;

public class MenuStart : MonoBehaviour 
{
	/// <summary>
	/// ////////////////////////GUI
	/// </summary>
	
	public GUIStyleState test;
	public GUIStyle ButtonsStyle;
	public Texture ButtonExit;
	public Texture ButtonBack;
	public GUITexture[] Background;
	
	public GUIStyle OptionsTextStyle;
	public GUIStyle OptionsScrollStyle;
	public GUIStyle OptionsScrollbarStyle;
	
	
	public float buttonWidth;
	public float buttonHeight;
	
	private const int MENU_MAIN = 0;
	private const int MENU_OPTIONS = 1;
	private const int MENU_TUTORIAL = 2;
	
	/// <summary>
	/// Holds one of the MENU_ constants. Update and the Back and Options buttons write it, and
	/// OnGUI reads it to pick the page.
	/// </summary>
	private int _curMenu;
	
	
	/// <summary>
	/// While false, the full-screen box and confirmation window are drawn, and clicks on Continue,
	/// Options, Social and New game are ignored. The Exit button is not gated. Only the No button
	/// sets it back to true.
	/// </summary>
	public 	bool guiActive;
	/// <summary>
	/// Reassigned from GUI.Window's return every frame. The window callback sizes its label and
	/// buttons from this rectangle, so the window's coordinates are relative to it.
	/// </summary>
	public Rect RectCheckBoxStartNewGame;
	
	/// <summary>
	/// Kept as 0–1 slider fractions here, while PlayerPrefs stores them as integer percentages.
	/// </summary>
	private float _soundVolume;
	private float _musicVolume;
	
	
	void Start () 
	{
		/////////GUI/////////
		
		foreach (GUITexture t in Background)
		  t.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		// The horizontal padding is 1/60 of the screen width on each side; a 960-pixel screen
		// gives 16.
		OptionsScrollStyle.padding = new RectOffset(Screen.width / 60, Screen.width / 60, 0, 0);
		
		// The division is integer division before the value is stored, so a 1280x720 screen gives
		// buttons of 426 by 120.
		buttonWidth = Screen.width / 3;
		buttonHeight = Screen.height / 6;
		
		RectCheckBoxStartNewGame = new Rect(Screen.width/4, 20, Screen.width/2, Screen.height/2);
		_curMenu = MENU_MAIN;
		
		
		guiActive = true;
		
		// A missing key falls back to 100, which becomes a full 1.0 fraction.
		_soundVolume = PlayerPrefs.GetInt("SoundVolume", 100) / 100f;
		_musicVolume = PlayerPrefs.GetInt("MusicVolume", 100) / 100f;
		

		StartCoroutine(AchivementsInit());
	}
	
	IEnumerator AchivementsInit()
	{
		yield return new WaitForSeconds(2f);
		Achievements.Init();	
	}

	void Update () 
	{
		// Escape from options saves the sliders and swaps the backgrounds just as the Back button
		// does; from any page it returns to the main page.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (_curMenu == MENU_OPTIONS)
			{
				PlayerPrefs.SetInt("SoundVolume", (int)(_soundVolume * 100));
				PlayerPrefs.SetInt("MusicVolume", (int)(_musicVolume * 100));			
				Background[0].enabled = true;
				Background[1].enabled = false;
			}
			
			_curMenu = MENU_MAIN;
		}
	}
	
	void OnGUI()
	{
		switch (_curMenu)
		{
			case MENU_MAIN:
				ShowMenuMain();
				break;
			case MENU_OPTIONS:
				ShowMenuOptions();
				break;
			case MENU_TUTORIAL:
				ShowMenuTutorial();
				break;
		}
		
		// Drawn after the page, so the dimming box and window id 0 sit on top of the menu buttons.
		if (!guiActive)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			RectCheckBoxStartNewGame = GUI.Window(0, RectCheckBoxStartNewGame, CheckBoxStartNewGame, "Are you sure?");
		}
	}
	
	/// <summary>
	/// With no saved Level there is no progress to lose, so the game loads directly without asking.
	/// </summary>
	void StartNewGame()
	{
		if (PlayerPrefs.HasKey("Level"))
		  guiActive = false;
		else
		 Application.LoadLevel("Loc0");
	}
	
	void ShowMenuMain()
	{
		// Both values use integer division. For 720 high with 120-high buttons, maxGap is 36 and
		// gap is 7. That puts New game at y 564, Social at 437 and Options at 310. Continue sits
		// at the top at y 36 and is drawn only when a Level key exists.
		float maxGap = Screen.height / 20; 
		float gap = Screen.height / 100;
		//Exit
		if (GUI.Button(new Rect(Screen.width - 70, 10, 60, 60), ButtonExit))
			Application.Quit();		
		//Continue
		if ((PlayerPrefs.HasKey("Level")) && (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, maxGap, buttonWidth, buttonHeight), "Continue", ButtonsStyle)) && guiActive)
			Application.LoadLevel("Loc0");
		
		//Options
		if ((GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height - gap * 2 - maxGap - buttonHeight * 3, buttonWidth, buttonHeight), "Options", ButtonsStyle)) && guiActive)
		{
			Background[0].enabled = false;
			Background[1].enabled = true;
			_curMenu = MENU_OPTIONS;
		}
		
		//OpenFeint
		if ((GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height - maxGap - buttonHeight * 2 - gap, buttonWidth, buttonHeight), "Social", ButtonsStyle)) && guiActive)
		{
			OpenFeint.LaunchDashboard();
		}
		
		//Newgame
		if ((GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, Screen.height - maxGap - buttonHeight, buttonWidth, buttonHeight), "New game", ButtonsStyle)) && guiActive)	
			StartNewGame();
	}
	
	void ShowMenuOptions()
	{
		float width = Screen.width / 2;
		float height = Screen.height / 15;
		int temp;
		
		GUI.Label(new Rect(Screen.width/4, Screen.height/4 - height, width, height), "Sound volume: ", OptionsTextStyle);
		GUI.Label(new Rect(Screen.width/4, Screen.height/2 - height, width, height), "Music volume: ", OptionsTextStyle);
		
		_soundVolume = GUI.HorizontalSlider(new Rect(Screen.width/4, Screen.height/4, width, height), _soundVolume, 0f, 1f, OptionsScrollbarStyle, OptionsScrollStyle);
		// Turns the fraction into a truncated whole percent for display. For example, 0.437 gives
		// 43.705 × 100 = 4370, then 4370 / 100 = 43 shown.
		temp = (int)((_soundVolume * 100 + 0.005f) * 100);
		GUI.Label(new Rect(Screen.width/4, Screen.height/4 + height, width, height), (temp / 100).ToString() + "%", OptionsTextStyle);
		
		_musicVolume = GUI.HorizontalSlider(new Rect(Screen.width/4, Screen.height/2, width, height), _musicVolume, 0f, 1f, OptionsScrollbarStyle, OptionsScrollStyle);
		temp = (int)((_musicVolume * 100 + 0.005f) * 100);
		GUI.Label(new Rect(Screen.width/4, Screen.height/2 + height, width, height), (temp / 100).ToString() + "%", OptionsTextStyle);
		
		if (GUI.Button(new Rect(10, Screen.height - 90, 80, 80), ButtonBack))
		{
			// The cast truncates, so a slider at 0.437 is stored as 43.
			PlayerPrefs.SetInt("SoundVolume", (int)(_soundVolume * 100));
			PlayerPrefs.SetInt("MusicVolume", (int)(_musicVolume * 100));
			
			Background[0].enabled = true;
			Background[1].enabled = false;	
			
			_curMenu = MENU_MAIN;
		}
	}
	
	void ShowMenuTutorial()
	{
		if (GUI.Button(new Rect(10, Screen.height - 90, 80, 80), ButtonBack))
		{
			_curMenu = MENU_MAIN;	
		}
	}
	
	/// <summary>
	/// The window callback: its rectangles are relative to the window, and its sizes come from
	/// RectCheckBoxStartNewGame.
	/// </summary>
	void CheckBoxStartNewGame(int windowID)
	{
		GUI.Label(new Rect(10, 10, RectCheckBoxStartNewGame.width - 10, RectCheckBoxStartNewGame.height / 2), "Starting new game will delete all player data and " + 
		   "progress. " );
		
		if (GUI.Button(new Rect(50, RectCheckBoxStartNewGame.height - 60, 100, 50), "Yes"))
		{
            // The volumes are read before DeleteAll and written back after it, so audio settings
            // survive a new game.
            int sound = PlayerPrefs.GetInt("SoundVolume", 100);
	        int music = PlayerPrefs.GetInt("MusicVolume", 100);
			
			// DestroyImmediate removes the object in this frame, before the prefs are cleared and
			// Loc0 loads.
			GameObject baseChar = GameObject.Find("BaseChar");
			if (baseChar)
			{
			  DestroyImmediate(baseChar);
			}
			PlayerPrefs.DeleteAll();
			
			PlayerPrefs.SetInt("SoundVolume", sound);
			PlayerPrefs.SetInt("MusicVolume", music);
			
			Application.LoadLevel("Loc0"); 	
		}
		
		// Only restores guiActive; the window stops being drawn on the next OnGUI call.
		if (GUI.Button(new Rect(RectCheckBoxStartNewGame.width - 150, RectCheckBoxStartNewGame.height - 60, 100, 50), "No"))
	       guiActive = true;
	}
}
