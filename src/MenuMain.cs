/*
 * Runs the main menu, which has a main screen, a weapon store and a stat upgrade screen.
 * _curMenuLevel picks the screen and OnGUI draws it; MENU_LOAD_PLAYSCENE shows a loading image and
 * loads the play scene. Awake finds or creates the persistent "BaseChar" player, restores its
 * stats, money, level and weapon slots from PlayerPrefs, and builds the weapon textures. Entering
 * the store or the stats screen hides Generator and swaps to Background[1] or Background[2].
 * Leaving either one, by its Back button or by Escape, saves the player to PlayerPrefs, shows
 * Background[0] again and reactivates Generator. Weapons are indexed by WeaponName value
 * throughout, so _weaponInfo, _weaponList and _weaponListTex must line up with that enum.
 */
using UnityEngine;
using System;
using System.Text;


public class MenuMain : MonoBehaviour {

    public GUIStyle buttonStyle;

    public GUIStyle StatsNameStyle;
    public GUIStyle StatsDescStyle;
    public GUIStyle StatsButtonStyle;

    public GUIStyle ArmoryFrameStyle;
    public GUIStyle ArmoryButtonStyle;

    public GUIStyle CustomButtonBack;

    public GUIStyle DemoWindowStyle;

    public Vector2 scrollPosition = Vector2.zero;

    /// <summary>
    /// Holds one row per weapon, in WeaponName order. Column 0 is the player level needed to unlock
    /// the weapon, stored as text and parsed with Convert.ToInt32. Column 1 is the name shown in
    /// the store.
    /// </summary>
    public string[,] _weaponInfo =
    {
        {"1", "MP5"},
        {"1", "Hunting Rifle"},
        {"2", "UMP"},
        {"3", "Sawed-Off Shotgun"},
        {"4", "M4A1"},
        {"5", "HS"},
        {"6", "AUG"},
        {"7", "Pompa"},
        {"8", "AK47"},
        {"9", "G3"},
        {"10", "AutoShotgun"},
        {"11", "VSS"},
        {"12", "RPK"},
        {"13", "M79"}, 
        {"14", "SVD"},
        {"15", "SPAS12"},
        {"16", "M60"},
        {"17", "Grenade Launcher"}, 
        {"18", "M249"},
        {"19", "Browning M2!!!"}
    };

    /// <summary>
    /// Index of the weapon selected in the store toolbar; reset to 0 when leaving the store.
    /// </summary>
    private int _toolbarInt = 0;
    public string[] _weaponList;
    public Texture[] _weaponListTex;

    public Texture[] loadingImages;

    /// <summary>
    /// Index 0 is the main-menu background, 1 the store and 2 the stats screen. Each screen switch
    /// enables its own background and disables the one it leaves.
    /// </summary>
    public GUITexture[] Background;

    public Texture2D buttonPic;
    public Texture2D buttonDownPic;
    public Texture2D buttonStartPic;

    /// <summary>
    /// Pictures shown in the two weapon slot boxes in the store. SetWeaponTextures refreshes them,
    /// and slot selection swaps them.
    /// </summary>
    private Texture slot1Pic = new Texture();
    private Texture slot2Pic = new Texture();

    int _weaponCount = 0;

    /// <summary>
    /// Values of _curMenuLevel. MENU_QUESTS and MENU_OPTIONS fall to the default case in OnGUI,
    /// which draws nothing.
    /// </summary>
    private const int MENU_MAIN = 0;
    private const int MENU_ARMORY = 1;
    private const int MENU_STATS = 2;
    private const int MENU_QUESTS = 3;
    private const int MENU_OPTIONS = 4;
    private const int MENU_LOAD_PLAYSCENE = 5;

    private Touch[] Touches;

    private GUIStyle startButtonStyle;

    private GUIStyle armoryTextStyle;

    /// <summary>
    /// Horizontal scroll speed left over from the last touch drag in the store, in pixels per OnGUI
    /// call.
    /// </summary>
    private float ScrollInertion = 0;

    private bool showDemoWindow = false;

    /// <summary>
    /// Player level last seen on the stats screen, used to detect a level-up; 0 means it has not
    /// been read yet.
    /// </summary>
    private int lastLevel = 0;

    private int _curMenuLevel;

    public GameObject PlayerCharacterPref;
    public GameObject Generator;
    private BaseCharacter _player;

    /// <summary>
    /// Copy of the player's free money, refreshed at the end of each OnGUI call and used by the
    /// stats screen.
    /// </summary>
    private int Money;

    private float buttonWidth;
    private float buttonHeight;

    private float startButtonWidth;
    private float startButtonHeight;

    private int buttonBottomOffset;
    private int sideButtonOffset;

    void Awake()
    {
        // Stretches each background to fill the screen in pixels.
        foreach (GUITexture tex in Background)
        {
            tex.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        }

        startButtonStyle = new GUIStyle();
        startButtonStyle.normal.background = buttonStartPic;

        // Screen.height / 30 is integer division, so FloorToInt already receives a whole number.
        buttonBottomOffset = Mathf.FloorToInt(Screen.height / 30);
        sideButtonOffset = Mathf.FloorToInt(Screen.height / 40);

        armoryTextStyle = new GUIStyle();
        armoryTextStyle.font = buttonStyle.font;
        armoryTextStyle.normal.textColor = Color.white;
        armoryTextStyle.alignment = TextAnchor.UpperCenter;

        _curMenuLevel = MENU_MAIN;

        if (Generator)
            Generator.SetActiveRecursively(true);

        // Reuses a player carried over from another scene, or else creates one. The new player is
        // given the name "BaseChar" so later lookups by that name, as in MenuAfterGame, find it,
        // and DontDestroyOnLoad keeps it across scene loads.
        GameObject _plrInScene = GameObject.Find("BaseChar");

        GameObject _plrObjTemp;

        if (_plrInScene == null)
        {
            _plrObjTemp = Instantiate(PlayerCharacterPref, Vector3.zero, Quaternion.identity) as GameObject;
            _plrObjTemp.name = "BaseChar";
        }
        else
        {
            _plrObjTemp = _plrInScene;
        }

        DontDestroyOnLoad(_plrObjTemp);

        _player = _plrObjTemp.GetComponent<BaseCharacter>();

        // Every stat starts at 1. LoadCharacterData below overwrites the stats only when a save
        // exists, which is detected by the "Level" key.
        for (int i = 0; i < Enum.GetValues(typeof(StatName)).Length; i++)
        {
            _player.GetPlayerStat(i).BaseValue = 1;
        }

        Money = _player.FreeMoney;

        buttonWidth = Screen.width / 4.5f;
        buttonHeight = Screen.height / 3;

        startButtonWidth = Screen.width /2;
        startButtonHeight = Screen.height / 5;

        // The store lists one entry per WeaponName value, named by the enum's text.
        _weaponCount = Enum.GetValues(typeof(WeaponName)).Length;
        _weaponList = new string[_weaponCount];
        _weaponListTex = new Texture[_weaponCount];

        for (int i = 0; i < _weaponCount; i++)
        {
            _weaponList[i] = ((WeaponName)i).ToString();
        }

        if (PlayerPrefs.HasKey("Level"))
        {
            LoadCharacterData();
        }

        // Runs even without a save. It reads the same slot keys as LoadCharacterData but falls
        // back to default weapons when the keys are absent.
        LoadCharacterWeapon();

        SetWeaponTextures();
    }

    void OnGUI()
    {
        // The demo window is drawn in addition to the current screen while showDemoWindow is set.
        if (showDemoWindow)
            this.ShowDemoWindow();

        switch (_curMenuLevel)
        {
            case MENU_MAIN:
                {
                    this.DisplayMenuMain();
                } break;
            case MENU_ARMORY:
                {
                    this.DisplayMenuArmory();
                } break;
            case MENU_STATS :
                {
                    this.DisplayMenuStats();
                } break;
            case MENU_LOAD_PLAYSCENE:
                {
                    this.LoadPlayScene();
                } break;
            default:
                break;
        }

        // Refreshed after drawing, so the money shown during this call is the value from the
        // previous call.
        Money = _player.FreeMoney;
    }

    /// <summary>
    /// Opens a full-screen window inset 10 pixels on each side. Its title carries the upgrade
    /// notice and its content comes from ShowDemoButtons.
    /// </summary>
    void ShowDemoWindow()
    {
        GUI.Window(0, new Rect(10, 10, Screen.width - 20, Screen.height - 20), ShowDemoButtons,
        "Upgrading over level 3 is only available " + "on full version of game." + " Buy full version, become better," +
        " stronger, faster and unlock new refined tools of destruction!",
        DemoWindowStyle);
    }

    /// <summary>
    /// Button rects are in window coordinates. The buy button opens the store page; the close
    /// button clears showDemoWindow, so the window stops being drawn.
    /// </summary>
    void ShowDemoButtons(int Id)
    {
        if (GUI.Button(new Rect(20, Screen.height - 220, Screen.width / 3, 150), "BUY FULL\n VERSION", buttonStyle))
        {
            Application.OpenURL("market://details?id=com.gartetec.lastdefender");
        }

        if (GUI.Button(new Rect((Screen.width * 0.66f) - 40, Screen.height - 220, Screen.width / 3, 150), "Close\nwindow", buttonStyle))
        {
            showDemoWindow = false;
        }
    }

    void Update()
    {
        // Escape on the store or stats screen does the same as that screen's Back button; on the
        // main screen it does nothing.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            switch (_curMenuLevel)
            {
                case MENU_ARMORY :
                    {
                        Background[0].enabled = true;
                        Background[1].enabled = false;
                        _toolbarInt = 0;
                        _curMenuLevel = MENU_MAIN;
                        SaveCharacterData();
                        if (Generator)
                            Generator.SetActiveRecursively(true);
                    } break;
                case MENU_STATS :
                    {
                        Background[0].enabled = true;
                        Background[2].enabled = false;
                        SaveCharacterData();
                        _curMenuLevel = MENU_MAIN;
                        if (Generator)
                            Generator.SetActiveRecursively(true);
                    } break;
                default:
                        break;
            }
        }
    }

    private void DisplayMenuMain()
    {
        // Buttons are two thirds of buttonHeight tall, placed at half and at one and a half
        // buttonHeight from the top, along the left and right edges.
        if (GUI.Button(new Rect(sideButtonOffset, buttonHeight / 2, buttonWidth, buttonHeight/3*2), "Social" , buttonStyle))
        {
            OpenFeint.LaunchDashboard();
        }

        if (GUI.Button(new Rect(sideButtonOffset, buttonHeight / 2 + buttonHeight, buttonWidth, buttonHeight / 3 * 2), "BACK", buttonStyle))
        {
            Application.LoadLevel("LocStart");
        }

        if (GUI.Button(new Rect(Screen.width - buttonWidth - sideButtonOffset, buttonHeight / 2, buttonWidth, buttonHeight / 3 * 2), "Store", buttonStyle))
        {
            // Reloads the textures so that weapons unlocked since the last visit show their
            // unlocked picture.
            this.SetWeaponTextures();
            Background[0].enabled = false;
            Background[1].enabled = true;
            _curMenuLevel = MENU_ARMORY;
            if (Generator)
                Generator.SetActiveRecursively(false);
        }

        if (GUI.Button(new Rect(Screen.width - buttonWidth - sideButtonOffset, buttonHeight / 2 + buttonHeight, buttonWidth, buttonHeight / 3 * 2), "Stats", buttonStyle))
        {
            Background[0].enabled = false;
            Background[2].enabled = true;
            _curMenuLevel = MENU_STATS;

            if (Generator)
                Generator.SetActiveRecursively(false);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - startButtonWidth/2, Screen.height - startButtonHeight - buttonBottomOffset, startButtonWidth, startButtonHeight), string.Empty, startButtonStyle))
        {
            // Saves before switching screens; the loading screen is drawn on the next OnGUI call.
            SaveCharacterData();
            _curMenuLevel = MENU_LOAD_PLAYSCENE;
        }
    }

    private void LoadPlayScene()
    {
        // Random.Range with integers excludes the upper bound, so any of the loading images can be
        // picked.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingImages[UnityEngine.Random.Range(0, loadingImages.Length)]);
        Application.LoadLevel("PlayScene0");
    }

    private void DisplayMenuArmory()
    {
        float scrollViewOffset = Screen.height / 15;

        Rect scrollRect = new Rect(scrollViewOffset, scrollViewOffset, Screen.width - scrollViewOffset * 2, Screen.height/2.5f);

        // The content is Screen.height / 1.8 wide per weapon, matching the toolbar below. For
        // example, 20 weapons at a height of 720 gives 8000 pixels.
        scrollPosition = GUI.BeginScrollView(scrollRect ,scrollPosition, new Rect(scrollViewOffset, scrollViewOffset, Screen.height / 1.8f*_weaponCount, Screen.height / 3), false, false);

        // Touch dragging is handled here only on mobile; elsewhere the scroll view's own handling
        // applies.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            Touches = Input.touches;
            foreach (Touch oneTouch in Touches)
            {
                // Touch positions start at the bottom left while GUI rects start at the top left,
                // so y is flipped before the hit test.
                if ((scrollRect.Contains(new Vector2(oneTouch.position.x, Screen.height - oneTouch.position.y)))
                    && (oneTouch.phase != TouchPhase.Ended)
                    && (oneTouch.phase != TouchPhase.Canceled))
                {
                    if (oneTouch.phase == TouchPhase.Moved)
                    {
                        // Dragging right lowers scroll x, so the content follows the finger. The
                        // last drag delta becomes the fling speed, and a new touch stops it.
                        scrollPosition -= new Vector2(oneTouch.deltaPosition.x, 0);
                        ScrollInertion = oneTouch.deltaPosition.x;
                    }else if(oneTouch.phase == TouchPhase.Began)
                    {
                        ScrollInertion = 0;
                    }
                }
            }

            // The speed decays by 1% per OnGUI call and snaps to 0 below 1 pixel. A speed of 20
            // falls below 1 after about 300 calls.
            if (Math.Abs(ScrollInertion) < 1)
                ScrollInertion = 0;

            ScrollInertion = ScrollInertion * 0.99f;

            // Also pins the vertical scroll to 0.
            scrollPosition = new Vector2(scrollPosition.x - ScrollInertion, 0);
        }

        // Shows one toolbar cell per weapon texture. The selected index maps straight onto the
        // rows of _weaponInfo and _weaponList.
        _toolbarInt = GUI.Toolbar(new Rect(scrollViewOffset, scrollViewOffset, Screen.height / 1.8f * _weaponCount, Screen.height / 3), _toolbarInt, _weaponListTex, ArmoryFrameStyle);

        GUI.EndScrollView();

        Rect infoRect = new Rect(scrollViewOffset, Screen.height/2, Screen.width - scrollViewOffset*2, 30);

        // A locked weapon shows a notice and no slot buttons.
        if (_player.Level >= System.Convert.ToInt32(_weaponInfo[_toolbarInt, 0]))
        {
            if (_weaponCount > _toolbarInt)
                GUI.Label(infoRect, _weaponInfo[_toolbarInt, 1], armoryTextStyle);
            else
                GUI.Label(infoRect, "We have no info about that weapon", armoryTextStyle);
        }else
        {
            GUI.Label(infoRect, "Weapon is locked.", armoryTextStyle);
        }

        float buttonSize = Screen.height / 3.5f;
        
        if (_player.Level >= System.Convert.ToInt32(_weaponInfo[_toolbarInt, 0]))
        {
            if (GUI.Button(new Rect(scrollViewOffset, Screen.height / 1.9f, buttonSize, buttonSize), "SLOT 1\nSELECT", ArmoryButtonStyle))
            {
                // Picking for slot 1 the weapon already in slot 2 swaps the two slots. With slot 1
                // MP5 and slot 2 UMP, choosing UMP for slot 1 gives slot 1 UMP and slot 2 MP5. The
                // player and PlayerPrefs are both updated straight away.
                if (_player.WeaponSlot2 == _weaponList[_toolbarInt])
                {
                    _player.WeaponSlot2 = _player.WeaponSlot1;
                    if (PlayerPrefs.HasKey("WeaponSlot2"))
                    {
                        PlayerPrefs.DeleteKey("WeaponSlot2");
                    }
                    PlayerPrefs.SetString("WeaponSlot2", _player.WeaponSlot1);
                    slot2Pic = slot1Pic;
                }
                slot1Pic = _weaponListTex[_toolbarInt];
                if (PlayerPrefs.HasKey("WeaponSlot1"))
                {
                    PlayerPrefs.DeleteKey("WeaponSlot1");
                }
                PlayerPrefs.SetString("WeaponSlot1", _weaponList[_toolbarInt]);
                _player.WeaponSlot1 = _weaponList[_toolbarInt];
            }

            if (GUI.Button(new Rect(Screen.width - scrollViewOffset - buttonSize, Screen.height / 1.9f, buttonSize, buttonSize), "SLOT2\nSELECT", ArmoryButtonStyle))
            {
                // Mirrors slot 1: picking slot 1's weapon for slot 2 swaps the two slots.
                if (_player.WeaponSlot1 == _weaponList[_toolbarInt])
                {
                    _player.WeaponSlot1 = _player.WeaponSlot2;
                    if (PlayerPrefs.HasKey("WeaponSlot1"))
                    {
                        PlayerPrefs.DeleteKey("WeaponSlot1");
                    }
                    PlayerPrefs.SetString("WeaponSlot1", _player.WeaponSlot1);
                    slot1Pic = slot2Pic;
                }
                slot2Pic = _weaponListTex[_toolbarInt];
                if (PlayerPrefs.HasKey("WeaponSlot2"))
                {
                    PlayerPrefs.DeleteKey("WeaponSlot2");
                }
                PlayerPrefs.SetString("WeaponSlot2", _weaponList[_toolbarInt]);
                _player.WeaponSlot2 = _weaponList[_toolbarInt];
            }
        }

        // A slot box is drawn only when that slot holds a weapon name.
        if (_player.WeaponSlot1.Length > 0)
        {
            GUI.Box(new Rect(scrollViewOffset + buttonSize, Screen.height / 1.9f, Screen.width/4, buttonSize), slot1Pic, ArmoryFrameStyle);
        }

        if (_player.WeaponSlot2.Length > 0)
        {
            GUI.Box(new Rect(Screen.width*0.75f - scrollViewOffset - buttonSize, Screen.height / 1.9f, Screen.width/4, buttonSize), slot2Pic, ArmoryFrameStyle);
        }

        if (GUI.Button(new Rect(scrollViewOffset, Screen.height*0.8f, Screen.width - scrollViewOffset*2, Screen.height/7), "Back to main", CustomButtonBack))
        {
            Background[0].enabled = true;
            Background[1].enabled = false;
            _toolbarInt = 0;
            _curMenuLevel = MENU_MAIN;
            SaveCharacterData();
            if (Generator)
            {
                Generator.SetActiveRecursively(true);
            }
        }
    }

    private void DisplayMenuStats()
    {
        // The first visit records the current level, so only later level-ups start the unlock
        // animation.
        if (lastLevel == 0)
        {
            lastLevel = _player.Level;
        }

        if (lastLevel < _player.Level)
        {
            lastLevel = _player.Level;

            // Starts the unlock animation for the first weapon whose required level equals the new
            // level. The break stops after one weapon even if more unlock at that level.
            for (int i = 0; i < _weaponCount; i++)
            {
                if (_player.Level == System.Convert.ToInt32(_weaponInfo[i, 0]))
                {
                    GameObject unlockObject = new GameObject("UnlockAnim");
                    UnlockWeaponAnim unlockAnim = unlockObject.AddComponent<UnlockWeaponAnim>();
                    unlockAnim.SetName("Textures/Weapon/" + ((WeaponName)i).ToString());
                    break;
                }
            }
        }

        float offset = Screen.height / 15;
        // Rows are buttonHeight tall with lineHeight gaps between them; row 0 holds money and
        // level.
        float lineHeight = Screen.height / 200;
        float buttonHeight = Screen.height / 8.5f;

        GUI.Box(new Rect(offset, offset, Screen.width / 3, buttonHeight), "$" + Money.ToString(), StatsDescStyle);
        GUI.Box(new Rect(offset + Screen.width/3, offset, Screen.width / 3, buttonHeight), "Level:" + _player.Level.ToString(), StatsDescStyle);

        for (int i = 0; i < Enum.GetValues(typeof(StatName)).Length; i++)
        {
            // Stat rows start at row 1, at y = offset + (buttonHeight + lineHeight) * (i + 1). At
            // a height of 850 this gives 56 + 100 + 4 = 160 for the first stat.
            int deltaIndex = i + 1;

            GUI.Box(new Rect(offset, offset + (buttonHeight * deltaIndex) + (lineHeight * deltaIndex), Screen.width / 3, buttonHeight), StatDesc.Name[i], StatsNameStyle);
            GUI.Box(new Rect(offset + Screen.width/3, offset + (buttonHeight * deltaIndex) + (lineHeight * deltaIndex), Screen.width / 3, buttonHeight), "$" + _player.GetPlayerStat(i).CostLevelUp.ToString(), StatsDescStyle);
            // The button label is the stat's adjuster value, and the third column starts at 66% of
            // the screen width.
            if (GUI.Button(new Rect(Screen.width * 0.66f + offset + (lineHeight * 2), offset + (buttonHeight * deltaIndex) + (lineHeight * deltaIndex), (Screen.width / 3) - offset * 2 - lineHeight * 2, buttonHeight), _player.GetPlayerStat(i).AdjusterBaseValue.ToString(), StatsButtonStyle))
            {
                // The purchase goes through only if the cached money covers the cost. The cost is
                // then deducted, the stat is raised and LevelUpdate is called on the player.
                if (Money >= _player.GetPlayerStat(i).CostLevelUp)
                {
                    _player.RemoveMoney(_player.GetPlayerStat(i).CostLevelUp);
                    _player.GetPlayerStat(i).StatLevelUp();
                    _player.LevelUpdate();
                }
            }
        }

        if (GUI.Button(new Rect(offset, Screen.height - buttonHeight - offset, Screen.width - offset*2, buttonHeight), "Back to main", CustomButtonBack))
        {
            Background[0].enabled = true;
            Background[2].enabled = false;
            SaveCharacterData();
            _curMenuLevel = MENU_MAIN;
            if (Generator)
            {
                Generator.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Each stat's value is saved under its enum name, and its price under that name plus " -
    /// cost". LoadCharacterData reads the same keys.
    /// </summary>
    private void SaveCharacterData()
    {
        for (int i = 0; i < Enum.GetValues(typeof(StatName)).Length; i++)
        {
            PlayerPrefs.SetInt(((StatName)i).ToString(), _player.GetPlayerStat(i).BaseValue);
            PlayerPrefs.SetInt(((StatName)i).ToString() + " - cost", _player.GetPlayerStat(i).CostLevelUp);
        }

        PlayerPrefs.SetInt("Money", _player.FreeMoney);
        PlayerPrefs.SetInt("Level", _player.Level);

        PlayerPrefs.SetString("WeaponSlot1", _player.WeaponSlot1);
        PlayerPrefs.SetString("WeaponSlot2", _player.WeaponSlot2);
    }

    private void LoadCharacterData()
    {
        for (int i = 0; i < Enum.GetValues(typeof(StatName)).Length; i++)
        {
            _player.GetPlayerStat(i).BaseValue = PlayerPrefs.GetInt(((StatName)i).ToString(), 0);
            // Missing cost keys are read as 0.
            _player.GetPlayerStat(i).CostLevelUp = PlayerPrefs.GetInt(((StatName)i).ToString() + " - cost");
        }

        _player.FreeMoney = PlayerPrefs.GetInt("Money", 0);
        // Level defaults to 1 when it has not been saved.
        _player.Level = PlayerPrefs.GetInt("Level", 1);

        _player.WeaponSlot1 = PlayerPrefs.GetString("WeaponSlot1", string.Empty);
        _player.WeaponSlot2 = PlayerPrefs.GetString("WeaponSlot2", string.Empty);
    }

    private void LoadCharacterWeapon()
    {
        // Fallback weapons used when no slot has been saved.
        _player.WeaponSlot1 = PlayerPrefs.GetString("WeaponSlot1", "MP5");
        _player.WeaponSlot2 = PlayerPrefs.GetString("WeaponSlot2", "HRifle");
    }

    /// <summary>
    /// Wipes all saved data except the sound volume, which is read first (default 100) and written
    /// back afterwards.
    /// </summary>
    private void DeleteCharacterData()
    {
        int soundVolume = PlayerPrefs.GetInt("SoundVolume", 100);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("SoundVolume", soundVolume);
    }

    private void SetWeaponTextures()
    {
        for (int i = 0; i < _weaponCount; i++)
        {
            // Compares the player's level with column 0 of _weaponInfo. Weapons above that level
            // load their picture from the Locked folder.
            if (_player.Level < System.Convert.ToInt32(_weaponInfo[i, 0]))
            {
                _weaponListTex[i] = Resources.Load("Textures/Weapon/Locked/" + ((WeaponName)i).ToString()) as Texture;
            }else
            {
                _weaponListTex[i] = Resources.Load("Textures/Weapon/" + ((WeaponName)i).ToString()) as Texture;
            }

            // Slot pictures follow the weapon names in the slots; a slot name that matches no
            // WeaponName leaves its old picture in place.
            if (_player.WeaponSlot1 == ((WeaponName)i).ToString())
            {
                slot1Pic = _weaponListTex[i];
            }

            if (_player.WeaponSlot2 == ((WeaponName)i).ToString())
            {
                slot2Pic = _weaponListTex[i];
            }
        }
    }
}
