/*
 * Translates player input into the shared ControlsData flags and owns pausing. Update toggles
 * pause from the Menu and Escape keys or from a tap or click on the pause button. FixedUpdate,
 * skipped while ControlsData.Locked is set, sends Android touches through GUI hit tests and then
 * raycasts on layer 10 to reach Controls buttons and the shoot overrider; on other platforms it
 * maps the keyboard and mouse. SetPause freezes or resumes time and shows or hides PauseMenu.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour {
	Camera cam;
	public bool[] TouchProcessed = new bool[5];
	public int AutoAimAccuracy=15;
	
	public Texture2D PlayTexture;
	public Texture2D PauseTexture;
	private GUITexture PauseButton;
	
	/// <summary>
	/// Minimum number of seconds between accepted button presses, measured against lastClick in
	/// unscaled real time.
	/// </summary>
	public float clickDelay=0.5f;
	private float lastClick;
	
	private GUILayer gui;
	
	private Transform ShootCenter;
	
	private PauseMenu pauseMenu;
	
	// Use this for initialization
	void Start () {
		GameObject bonusObject=GameObject.FindGameObjectWithTag("BonusButton");
		if (bonusObject) {
			GUITexture bonusTexture=bonusObject.GetComponent<GUITexture>();
			// Sizes the bonus icon to a quarter of the screen height and 1.1 times as wide. For
			// example, a height of 800 gives a 220x200 inset starting 100 pixels left of its
			// anchor.
			bonusTexture.pixelInset=new Rect(-Screen.height/8,0,(Screen.height/4)*1.1f,Screen.height/4);
			bonusTexture.enabled=false;
			GUIText text=bonusObject.transform.Find("Text").GetComponent<GUIText>();
			text.pixelOffset=new Vector2(0,Screen.height/20);
			text.enabled=false;
		}
		cam=GameObject.FindGameObjectWithTag("HUDCamera").camera;
		gui=Camera.main.GetComponent<GUILayer>();
		
		GameObject pauseButton=GameObject.Find("PauseButton");
		PauseButton=pauseButton.GetComponent<GUITexture>();
		PauseButton.pixelInset=new Rect(5,Screen.height-Screen.height/8-5,Screen.height/8,Screen.height/8);
		
		ShootCenter=GameObject.FindGameObjectWithTag("ShootJoystick").transform.Find("Center");
		
		pauseMenu=gameObject.GetComponent<PauseMenu>();
	}
	
	void Update() {
		if (ControlsData.PauseLocked) return;
		// Menu only pauses a running game and Escape only resumes a paused one, so holding either
		// key never flips the state back.
		if (Input.GetKey(KeyCode.Menu) && Time.timeScale==1) {
			SetPause(true);
			return;
		}
		if (Input.GetKey(KeyCode.Escape) && Time.timeScale==0) {
			SetPause(false);
			return;
		}
		if (Application.platform==RuntimePlatform.Android) {
			Touch[] touches=Input.touches;
			foreach (Touch touch in touches) {
        		if (touch.phase == TouchPhase.Began) {
					// realtimeSinceStartup keeps advancing while timeScale is 0, so this debounce
					// still works during a pause.
					if (PauseButton.HitTest(new Vector3(touch.position.x,touch.position.y,0)) && lastClick+clickDelay<Time.realtimeSinceStartup) {
						if (Time.timeScale==1) {
							lastClick=Time.realtimeSinceStartup;
							SetPause(true);
						} else {
							lastClick=Time.realtimeSinceStartup;
							SetPause(false);
						}
						return;
					}
				}
			}
		} else {
			if (Input.GetMouseButtonDown(0) && PauseButton.HitTest(Input.mousePosition) && lastClick+clickDelay<Time.realtimeSinceStartup) {
				if (Time.timeScale==1) {
					SetPause(true);
				} else {
					SetPause(false);
				}
			}
		}
	}
	
	void FixedUpdate () {
		if (ControlsData.Locked) return;
		if (Application.platform==RuntimePlatform.Android) {
			Touch[] touches=Input.touches;
			int layer=1 << 10;
			foreach (Touch touch in touches) {
				// Ended or Canceled touches skip input handling and instead release the direction
				// key if this finger was holding it.
				if (touch.phase!=TouchPhase.Canceled && touch.phase!=TouchPhase.Ended) {
					GUIElement elem=gui.HitTest(new Vector3(touch.position.x,touch.position.y,0));
					if (elem) {
						Controls controls=elem.GetComponent<Controls>();
						// Moved touches are ignored on GUI buttons, so sliding a finger onto one
						// does not press it.
						if (controls!=null && lastClick+clickDelay<Time.realtimeSinceStartup && touch.phase!=TouchPhase.Moved) {
							lastClick=Time.realtimeSinceStartup;
							controls.Press(touch.fingerId);
						}
					} else {
						// World-space buttons under the HUD camera are found by raycast. These
						// presses are not debounced, so they repeat every fixed step while held.
						Ray ray = cam.ScreenPointToRay(touch.position);
						RaycastHit hit;
						if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) {
							Controls control=hit.transform.gameObject.GetComponent<Controls>();
							if (control) {
								control.Press(touch.fingerId);
							} else if (hit.transform.parent.name=="ShootOverrider") {
								ControlsData.ShootOverrided=true;
								ControlsData.ShootVector=(hit.point-ShootCenter.position).normalized;
							}
						} else if (ControlsData.LastTap==touch.fingerId && ControlsData.LastKey) {
							ControlsData.LastKey.Press(ControlsData.LastTap);
						} else {
							ControlsData.hit=touch;
							ControlsData.touched=true;
						}
					}
				} else if (ControlsData.LastTap==touch.fingerId) {
					ControlsData.LastTap=0;
					ControlsData.LastKey=null;
				}
			}
		} else {
			// Keyboard movement is rebuilt on every step. Up wins over down, and right over left,
			// when both are held.
			if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) {
				ControlsData.MoveUp=true;
				ControlsData.MoveDown=false;
			} else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) {
				ControlsData.MoveUp=false;
				ControlsData.MoveDown=true;
			} else {
				ControlsData.MoveUp=false;
				ControlsData.MoveDown=false;
			}
			if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) {
				ControlsData.MoveRight=true;
				ControlsData.MoveLeft=false;
			} else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) {
				ControlsData.MoveRight=false;
				ControlsData.MoveLeft=true;
			} else {
				ControlsData.MoveRight=false;
				ControlsData.MoveLeft=false;
			}
			
			if (Input.GetKeyDown(KeyCode.R)) {
				ControlsData.Reload=true;
			}
			if (Input.GetKeyDown(KeyCode.Q)) {
				ControlsData.SwitchWeapon=true;
			}
			
			// The mouse acts as a single finger: LastTap 1 marks it as holding a control, and
			// releasing the button resets LastTap to 0.
			if (Input.GetMouseButton(0)) {
				GUIElement element=gui.HitTest(Input.mousePosition);
				Controls controls;
				if (element) {
					controls=element.GetComponent<Controls>();
					if(controls!=null && lastClick+clickDelay<Time.realtimeSinceStartup) {
						lastClick=Time.realtimeSinceStartup;
						controls.Press(0);
						ControlsData.LastTap=1;
						return;
					}
				} else {
					int layer= 1 << 10;
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) {
						controls=hit.transform.gameObject.GetComponent<Controls>();
						if (controls) {
							controls.Press(1);
						} else if (hit.transform.parent.name=="ShootOverrider") {
							ControlsData.ShootOverrided=true;
							ControlsData.ShootVector=(hit.point-ShootCenter.position).normalized;
							ControlsData.LastTap=1;
						}
					}
				}
			} else {
				ControlsData.LastTap=0;
			}
		}
	}
	
	/// <summary>
	/// Pausing sets timeScale to 0, swaps the button to the play texture and enables PauseMenu so
	/// its OnGUI draws. Resuming reverses all three.
	/// </summary>
	public void SetPause(bool set) {
		if (set) {
			Time.timeScale=0;
			PauseButton.texture=PlayTexture;
			pauseMenu.enabled=true;
		} else {
			Time.timeScale=1;
			PauseButton.texture=PauseTexture;
			pauseMenu.enabled=false;
		}
	}
}
