/*
 * Shows the end-of-round results window, then lets the player leave, replay or open the social
 * dashboard. OnEnable takes a snapshot of the round's statistics and starts TransferMoney.
 * TransferMoney saves the new money total, then moves earned money into the player's free money a
 * step at a time. Update advances timer, and OnGUI and FirstWindowRect use it to reveal the rows
 * and buttons in stages. ResetLevel rebuilds the level objects, resets the statistics and disables
 * the component, so the next enabling runs OnEnable again with a fresh timer. Awake must run
 * before OnEnable, because OnEnable reads lvlStats and gameMaster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuAfterGame : MonoBehaviour
{
    public string Title = "Game Over";
    public GUIStyle labelStyleLeft;
    public GUIStyle labelStyleRigth;

    public GameObject Generator;
    public GameObject Turret;

    public Transform GenPosition;
    public Transform[] TurretsPosition;

    public GameObject DoorsPrefab;

    /// <summary>
    /// Number of waves survived: the current wave minus one, never below zero.
    /// </summary>
    private int wavesAlive = 0;

    private float buttonWidth;
    private float buttonHeight;
    private float buttonsDeltaMove;

    private BaseCharacter baseChar;
    private LevelStatistic lvlStats;

    private GameObject levelStatistic;
    private GameObject gameMaster;

    private Rect windowRect;

    private float timer = 0;

    private const int Minutes = 0;
    private const int Seconds = 1;

    /// <summary>
    /// Round duration split into parts, indexed by the Minutes and Seconds constants.
    /// </summary>
    private int[] elapsedTime = new int[2];

    /// <summary>
    /// Percentage of shots that hit, rounded down by integer division.
    /// </summary>
    private int accuracy = 0;

    private LevelStats curStat;
    private LevelStats earnedMoney;
    private LevelStats killedMobs;

    private GUIText money;

    void Awake()
    {
        buttonWidth = Screen.width / 4;
        buttonHeight = Screen.height / 8;

        levelStatistic = GameObject.Find("__LevelStatistic");
        gameMaster = GameObject.Find("__GameMaster");
        lvlStats = levelStatistic.GetComponent<LevelStatistic>();

        baseChar = GameObject.Find("BaseChar").GetComponent<BaseCharacter>();
    }

    // Use this for initialization
    void Start()
    {
        money = GameObject.FindGameObjectWithTag("MoneyText").GetComponent<GUIText>();

        // Gap that centres each button in its third of the screen. With width 1200, buttonWidth is
        // 300 and a third is 400, so the gap is 50 and the first button spans 50 to 350.
        buttonsDeltaMove = (Screen.width/3 - buttonWidth)/2;
        windowRect = new Rect(Screen.width / 4, 10, Screen.width / 2, Screen.height / 2);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
    }

    void OnGUI()
    {
        // GUI with a higher depth is drawn behind GUI with a lower depth. The full-screen box
        // below covers the game view behind the results.
        GUI.depth = 1;

        GUI.Box(new Rect(0,0, Screen.width, Screen.height), string.Empty);

        // GUI.Window returns the rect after any drag, so it is stored for the next call.
        windowRect = GUI.Window(0, windowRect, this.FirstWindowRect, Title);

        // The buttons appear only 5 seconds after enabling, after the staged rows in
        // FirstWindowRect have finished.
        if(timer > 5)//anim delay!
        {
            // Each button's x is the right edge of its third (one, two or three thirds of the
            // width), minus the button width and the centring gap.
            if (GUI.Button(new Rect(Screen.width/3 - buttonWidth - buttonsDeltaMove, Screen.height - buttonHeight * 2, buttonWidth, buttonHeight), "To main menu"))
            {
                ControlsData.Locked = false;
                ControlsData.PauseLocked = false;
                Application.LoadLevel("Loc0");
            }

            if (GUI.Button(new Rect(Screen.width/3*2 - buttonWidth - buttonsDeltaMove, Screen.height - buttonHeight * 2, buttonWidth, buttonHeight), "Play again"))
            {
                ControlsData.PauseLocked = false;
                // ResetLevel clears Locked and disables this menu.
                this.ResetLevel();
            }

            if (GUI.Button(new Rect(Screen.width / 3 * 3 - buttonWidth - buttonsDeltaMove, Screen.height - buttonHeight * 2, buttonWidth, buttonHeight), "Social"))
            {
                OpenFeint.LaunchDashboard();
            }
        }
    }

    void OnEnable()
    {
        this.earnedMoney = lvlStats.GetLevelStat("EarnedMoney");
        this.killedMobs = lvlStats.GetLevelStat("KilledEnemy");

        // A game that ended in wave 1 gives 0.
        wavesAlive = Mathf.Clamp(gameMaster.GetComponent<SpawnController>().CurWave - 1, 0, int.MaxValue);

        ControlsData.Locked = true;
        ControlsData.PauseLocked = true;

        // Restarts the staged reveal of labels and buttons for this showing.
        timer = 0;

        // BeginTime holds Time.time at the start of the round, as set by ResetLevel. For example,
        // a deltaT of 125.7 gives 2 minutes and 5 seconds, shown as 2:05.
        float deltaT = Time.time - lvlStats.GetLevelStat("BeginTime").BaseValue;
        
        elapsedTime[Minutes] = Mathf.FloorToInt(deltaT / 60);
        elapsedTime[Seconds] = Mathf.FloorToInt(deltaT - (elapsedTime[Minutes] * 60));

        // 37 hits from 50 shots gives 3700 / 50 = 74. Clamping the divisor to at least 1 turns
        // zero shots into 0% instead of a division by zero.
        accuracy = (lvlStats.GetLevelStat("ShotsAccurate").BaseValue * 100) / Mathf.Clamp(lvlStats.GetLevelStat("ShotsPerformed").BaseValue, 1, int.MaxValue);

        StartCoroutine(TransferMoney());
    }

    /// <summary>
    /// Window callback whose rect positions are relative to the window. Its labels appear in stages
    /// as timer passes 1 to 3 seconds.
    /// </summary>
    void FirstWindowRect(int windowID)
    {
        if (timer > 1)
        {
            GUI.Label(new Rect(50, 15, 100, 100), "Total money", this.labelStyleLeft);
            GUI.Label(new Rect(200, 15, 100, 100), "Earned money", this.labelStyleRigth);
        }
        if (timer > 1.5)
        {
            GUI.Label(new Rect(50, 40, 100, 100), baseChar.FreeMoney.ToString());
            GUI.Label(new Rect(200, 40, 100, 100), earnedMoney.BaseValue.ToString());
        }
        if (timer > 2)
        {
            GUI.Label(new Rect(50 , 70, 100, 20), "Mobs killed: ");
        }
        if (timer > 2.3)
        {
            GUI.Label(new Rect(50, 100, 100, 20), "Waves safe: ");
        }
        if (timer > 2.5)
        {
            GUI.Label(new Rect(50, 130, 100, 20), "Elapsed time:");
        }
        if (timer > 2.7)
        {
            GUI.Label(new Rect(50, 160, 100, 20), "Accuracy:");
        }


        if (timer > 3)
        {
            GUI.Label(new Rect(150, 70, 100, 20), killedMobs.BaseValue.ToString());
            GUI.Label(new Rect(150, 100, 100, 20), wavesAlive.ToString());

            // Pads single-digit seconds with a leading zero.
            string seconds = string.Empty;

            if (elapsedTime[Seconds].ToString().Length < 2)
                seconds = "0" + elapsedTime[Seconds];
            else
                seconds = elapsedTime[Seconds].ToString();

            GUI.Label(new Rect(150, 130, 100, 20), elapsedTime[Minutes] + ":" + seconds);
            GUI.Label(new Rect(150, 160, 100, 20), accuracy + "%");
        }
    }

    IEnumerator TransferMoney()
    {
        // Saves the final total before the animation, so the stored money is already complete even
        // if the screen is left mid-transfer.
        yield return new WaitForSeconds(2f);

        PlayerPrefs.SetInt("Money", (baseChar.FreeMoney + earnedMoney.BaseValue));

        yield return new WaitForSeconds(2f);

        // For a positive remainder, moves a tenth of it every 0.1 seconds, at least 1. For
        // example, 250 earned moves 25, then 22, and below 10 it moves 1 at a time until it
        // reaches 0.
        while (earnedMoney.BaseValue != 0)
        {
            yield return new WaitForSeconds(0.1f);

            int deltaTransfer = earnedMoney.BaseValue/10;

            if (deltaTransfer == 0)
                deltaTransfer++;

            earnedMoney.BaseValue -= deltaTransfer;
            baseChar.FreeMoney += deltaTransfer;
        }

        yield return null;
    }

    public void ResetLevel()
    {

        ControlsData.Locked = false;

        if (money)
            money.text = "$0";

        // The old doors are replaced by a fresh instance of DoorsPrefab.
        GameObject doors = GameObject.FindGameObjectWithTag("Doors");

        if (doors)
            Destroy(doors);

        Instantiate(DoorsPrefab);

        gameMaster.GetComponent<SpawnController>().ResetLevel();
        gameMaster.GetComponent<GameMaster>().ReSpawn(GameObject.FindGameObjectWithTag("Player"));

        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");

        foreach (GameObject deleteItem in items)
        {
            Destroy(deleteItem);
        }

        // A generator that outlived the round goes too, so the new round has one, at full health.
        GameObject oldGenerator = GameObject.FindGameObjectWithTag("Generator");

        if (oldGenerator)
            Destroy(oldGenerator);

        Instantiate(Generator, GenPosition.position, GenPosition.rotation);

        GameObject[] _turrets = GameObject.FindGameObjectsWithTag("Turret");

        for (byte i = 0; i < _turrets.Length; i++)
        {
            // Destroy takes effect at the end of the frame, so the old turret is moved off its
            // spot before the new turrets are spawned there.
            _turrets[i].transform.position = Vector3.zero;
            Destroy(_turrets[i]);
        }

        // Creates one new turret per transform in TurretsPosition.
        for (byte i = 0; i < TurretsPosition.Length; i++)
        {
            Instantiate(this.Turret, TurretsPosition[i].position, TurretsPosition[i].rotation);
        }

        lvlStats.ResetLevelStats();
        // Restarts the clock that OnEnable uses to measure elapsed time.
        lvlStats.GetLevelStat("BeginTime").BaseValue = (int)Time.time;
        // Disabling hides this menu; enabling it again runs OnEnable again.
        enabled = false;
    }
}
