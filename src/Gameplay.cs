/*
 * Runs one mission scene. Start reads the chosen mission index from player preferences, activates
 * that mission's root object, points the vehicle camera and minimap at its first child, and shows
 * the controls that mission needs. Once the player closes the instruction panel, Update counts
 * down the mission's time limit and fails the mission at zero. Other scripts end a mission
 * successfully by setting the static MissionCompleteTrigger flag. UI buttons move the crane arms,
 * set static drop and water flags that other scripts read, and reload the scene to go to the next
 * mission or restart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;

public class Gameplay : MonoBehaviour
{

    /// <summary>
    /// Minimap controller; Start gives it the active mission's first child as the transform to
    /// follow.
    /// </summary>
    public MapCanvasController	Map;
	/// <summary>
	/// Mission root objects, indexed by the mission number stored under "MS"; child 0 of each root
	/// is treated as the player's vehicle.
	/// </summary>
	public GameObject[] Missions;
	public GameObject[] MissionVehicals;
    public Animator Mission1;
    public GameObject WaterShower;
    //mission 4
    public Animator Mission4;

    //mission 5
    public Animator Mission5;

    //mission 6
    public Animator Mission6;

    //mission7
    public Animator Mission7;

    /// <summary>
    /// Index into Missions, Instructions and MissionsTime; MissionComplete raises it by one so that
    /// OnclickNext can save the following mission.
    /// </summary>
    int SelectedMission;
    /// <summary>
    /// Coin balance loaded from "PlayerCoins" in Start and written back with the reward in
    /// MissionComplete.
    /// </summary>
    int coins;

    public GameObject GameplayPanel;
    public GameObject MissionCompletePanal;
    public GameObject MissionFailedPanel;
    public GameObject PausePanel;
    public GameObject loadingPanel;
    public GameObject MainCamera;


    /// <summary>
    /// Static, so it outlives a scene reload; Start sets it back to zero each time the scene loads.
    /// </summary>
    public static int counter = 0;
    /// <summary>
    /// Four crane rigs of four joints each, one rig per group of crane fields; each crane handler
    /// rotates the matching joint of every rig by the same amount, so the rig in the active mission
    /// moves whichever mission that is.
    /// </summary>
    public Transform CraneFirstLevel;
    public Transform CraneSecondLevel;
    public Transform CraneThirdLevel;
    public Transform CraneForthLevel;
    //mission 5
    public Transform CraneFirstLevel1;
    public Transform CraneSecondLevel1;
    public Transform CraneThirdLevel1;
    public Transform CraneForthLevel1;
    //mission 6
    public Transform CraneFirstLevel2;
    public Transform CraneSecondLevel2;
    public Transform CraneThirdLevel2;
    public Transform CraneForthLevel2;

    public Transform CraneFirstLevel3;
    public Transform CraneSecondLevel3;
    public Transform CraneThirdLevel3;
    public Transform CraneForthLevel3;

    /// <summary>
    /// Sliders that set the crane joint angles in degrees; they are read by the
    /// OnClick...LevelCrane handlers.
    /// </summary>
    public Slider FirstLevelSlider;
    public Slider SecondLevelSlider;
    public Slider ThirdLevelSlider;
    public Slider ForthLevelSlider;

    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject btn5;
    public GameObject Next;
    //this is for lifter.
    public GameObject CraneControls;

    //this is for claw
    public GameObject CarController;

    public GameObject Instruction;

    public GameObject[] Instructions;

    public GameObject Pausebtn;
    public GameObject ExtraCraneControl1;
    public GameObject ExtraCraneControl2;
    public GameObject ExtraControl3;
    /// <summary>
    /// Time limit in seconds for each mission, indexed like Missions; it is copied into GameTime at
    /// start.
    /// </summary>
    public float[] MissionsTime;
    /// <summary>
    /// Remaining seconds. It only counts down while StartTimer is true, and it stops while
    /// timeScale is 0 because deltaTime is then 0.
    /// </summary>
    float GameTime;
    public Text TimerTxt;

    /// <summary>
    /// Accumulated yaw in degrees used by the held left/right buttons; it goes up or down by 1 each
    /// frame a button is held.
    /// </summary>
    public float Rotator;

    /// <summary>
    /// Static hold flags set by the button down/up handlers and polled in Update.
    /// </summary>
    public static bool OnPressRight;
    public static bool OnPressLeft;
    /// <summary>
    /// False until onClickCloseInstruction runs, so the countdown waits for the player to close the
    /// instructions.
    /// </summary>
    bool StartTimer;
    /// <summary>
    /// Makes sure MissionFailed runs only once after the timer runs out, even though Update keeps
    /// running afterwards.
    /// </summary>
    bool GameIsOver;
    // Use this for initialization
    void Start()
    {

        // Statics and timeScale survive a scene reload, so they are reset here; a paused or
        // finished previous run leaves timeScale at 0.
        StartTimer = false;
        GameIsOver = false;
        OnPressLeft = false;
        OnPressRight = false;
        Time.timeScale = 1;
        counter = 0;
        // The mission index chosen before the scene loaded; OnclickNext writes the next index here
        // before reloading.
        SelectedMission = PlayerPrefs.GetInt("MS");
        Instructions[SelectedMission].SetActive(true);
        GameTime = MissionsTime[SelectedMission];
        print(SelectedMission);
        coins = PlayerPrefs.GetInt("PlayerCoins");
        // Mission 0 is handled by its own if, not by the else-if chain below, so it gets no short
        // instruction popup.
        if (SelectedMission == 0)
        {

            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            CarController.SetActive(true);



        }
        // Each branch activates its mission root and hands child 0 to the camera and the map. It
        // then turns on that mission's controls: CarController for driving, CraneControls and the
        // extra crane controls for crane missions, and single action buttons such as Btn1 to Btn4
        // or btn5. Where a branch shows the short Instruction popup, it hides it after 2 seconds.
        if (SelectedMission == 1)
        {

            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 2)
        {
            CraneControls.SetActive(true);
            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            ExtraControl3.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }

        else if (SelectedMission == 3)
        {

            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Btn1.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 4)
        {
            // Mission 4 hides the minimap and the driving controls and shows only the crane
            // controls.
            Map.gameObject.SetActive(false);
            CarController.SetActive(false);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            CraneControls.SetActive(true);
            ExtraCraneControl1.SetActive(true);
            ExtraCraneControl2.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 5)
        {

            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Btn3.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 6)
        {
            CarController.SetActive(false);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            CraneControls.SetActive(true);
            ExtraCraneControl1.SetActive(true);
            ExtraCraneControl2.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 7)
        {

            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Btn3.SetActive(true);
            Btn4.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 8)
        {

            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
     
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 9)
        {

            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Btn2.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 10)
        {
            CarController.SetActive(false);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            CraneControls.SetActive(true);
            ExtraCraneControl1.SetActive(true);
            ExtraCraneControl2.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 11)
        {
            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            btn5.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 12)
        {
            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 13)
        {
            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            btn5.SetActive(true);
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
        }
        else if (SelectedMission == 14)
        {
            CarController.SetActive(true);
            Missions[SelectedMission].SetActive(true);
            MainCamera.GetComponent<RCC_Camera>().playerCar = Missions[SelectedMission].transform.GetChild(0);
            Map.playerTransform=Missions[SelectedMission].transform.GetChild(0).transform;
            Instruction.SetActive(true);
            Invoke("DisableInstructions", 2);
            // Mission 14 hides the Next button.
            Next.SetActive(false);
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it means changing every Invoke string in Start.
    /// </summary>
    public void DisableInstructions()
    {
        Instruction.SetActive(false);
    }

	/// <summary>
	/// Set to true by other scripts when the goal is reached. It is static, so any object can set
	/// it without holding a reference to this component.
	/// </summary>
	public static bool MissionCompleteTrigger = false;
    void Update()
    {
		if (MissionCompleteTrigger)
		{
			// The flag is cleared before MissionComplete runs so the completion logic fires once
			// and not on every frame.
			MissionCompleteTrigger = false;
			MissionComplete ();
		}

        // Held buttons rotate the crane once per frame for as long as the flags stay true.
        if (OnPressRight) {
            onPressRight();
        }
        if (OnPressLeft) {
            onPressLeft();
        }
        if (StartTimer) {
            if (GameTime > 0) {
                GameTime -= Time.deltaTime;
                // "00.0" pads to two whole digits and rounds to one decimal, so 7.46 shows as
                // "07.5".
                TimerTxt.text = GameTime.ToString("00.0");

            }
            else if (!GameIsOver) {
                TimerTxt.text = "0";
                GameIsOver = true;
                MissionFailed();
            }
        }
    }



    /// <summary>
    /// Starts the "Drop" animation on Mission1 and sets the static DropMud flag that the
    /// mud-dropping script reads.
    /// </summary>
    public void OnClickDrop()
    {
        {
            Mission1.SetBool("Drop", true);
            DropMud.MudIsDroped = true;
        }
    }
    /// <summary>
    /// Shows the water object and sets the static flags that ChangeMaterial and ObjectDisabler
    /// read.
    /// </summary>
    public void OnClickWaterShower()
    {
        WaterShower.SetActive(true);
        ChangeMaterial.DropWaterStart = true;
        ObjectDisabler.DropWaterStart = true;
    }


	/// <summary>
	/// Clears only the two static flags; the WaterShower object stays active.
	/// </summary>
	public void OnClickWaterShowerOf()
	{
		ChangeMaterial.DropWaterStart = false;
		ObjectDisabler.DropWaterStart = false;

	}

    /// <summary>
    /// The log drops for missions 4, 5 and 6 each trigger their own animator's "Drop" bool and set
    /// the same two static flags, LogShower.LogsDrop and DropMud.MudIsDroped.
    /// </summary>
    public void OnClickDropLogs()
    {
        {
            DropMud.MudIsDroped = true;

            Mission4.SetBool("Drop", true);
            LogShower.LogsDrop = true;
        }

    }

    public void OnClickDropLogs5()
    {
        {
            Mission5.SetBool("Drop", true);

            DropMud.MudIsDroped = true;

            LogShower.LogsDrop = true;
        }
    }

    public void OnClickDropLogs6()
    {
        {
            Mission6.SetBool("Drop", true);

            LogShower.LogsDrop = true;

            DropMud.MudIsDroped = true;
        }

    }
    public void MissionCompleteFun()
    {
    }

    /// <summary>
    /// Shows an ad, freezes time, swaps the gameplay panel for the completion panel, pays the
    /// reward and may unlock the next mission.
    /// </summary>
    public void MissionComplete()
    {
    

		ConsoliAds.Instance.ShowInterstitial(0);//Interstitial ad
		Time.timeScale = 0;
		MissionCompletePanal.SetActive(true);
		// SelectedMission now points at the following mission; it is not saved to "MS" until
		// OnclickNext.
		SelectedMission++;
		// Adds a flat 4000 coins, so a balance of 1000 becomes 5000; the total is saved right
		// away.
		coins = coins + 4000;
		PlayerPrefs.SetInt("PlayerCoins", coins);
		// The unlocked-mission record only rises, and only for indices below 16. Finishing mission
		// 3 with a stored value of 2 stores 4; replaying mission 0 with a stored value of 4 gives
		// 1, which leaves the record unchanged.
		if (SelectedMission < 16 && SelectedMission > PlayerPrefs.GetInt("Mission"))
		 {
			PlayerPrefs.SetInt("Mission", SelectedMission);
		
		}
		GameplayPanel.SetActive(false);

    }

    /// <summary>
    /// Called once from Update when the timer runs out. It freezes time and shows the failure panel
    /// without changing coins or unlocks.
    /// </summary>
    public void MissionFailed()
    {
		ConsoliAds.Instance.ShowInterstitial(0);//Interstitial ad
			GameplayPanel.SetActive(false);
			Time.timeScale = 0;
			MissionFailedPanel.SetActive(true);


		



    }


    /// <summary>
    /// timeScale 0 stops physics and the countdown until OnclickResume sets it back to 1.
    /// </summary>
    public void OnClickPause()
    {
		ConsoliAds.Instance.ShowInterstitial(1);//Interstitial ad
                Time.timeScale = 0;
                PausePanel.SetActive(true);



    }


    public void OnclickMainMenu()
    {
		ConsoliAds.Instance.ShowInterstitial(2);//Interstitial ad
			loadingPanel.SetActive(true);
        // Loads the menu scene by name, so the scene must exist in the build under "MainMenu".
        Application.LoadLevel("MainMenu");



    }


    /// <summary>
    /// Saves the index raised by MissionComplete under "MS" and reloads this scene, so Start then
    /// sets up the next mission.
    /// </summary>
    public void OnclickNext()
    {

        // Time must run again before the reload, because timeScale keeps its value across scene
        // loads.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("MS", SelectedMission);
        MissionCompletePanal.SetActive(false);
        loadingPanel.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
    }


    public void OnclickRestart()
    {
        Time.timeScale = 1;
		// Only the in-memory index changes here; after the reload, Start reads whatever is stored
		// under "MS".
		SelectedMission--;
        MissionCompletePanal.SetActive(false);
        loadingPanel.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);

    }

    public void OnclickResume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }
    /// <summary>
    /// Turns the base of every rig around Y to the slider's angle; a value of 90 gives each base a
    /// local yaw of 90 degrees.
    /// </summary>
    public void OnClickFirstLevelCrane()
    {
        CraneFirstLevel.transform.localRotation = Quaternion.Euler(new Vector3(0, FirstLevelSlider.value, 0));

        //mission5
        CraneFirstLevel1.transform.localRotation = Quaternion.Euler(new Vector3(0, FirstLevelSlider.value, 0));

        //mission6
        CraneFirstLevel2.transform.localRotation = Quaternion.Euler(new Vector3(0, FirstLevelSlider.value, 0));

        CraneFirstLevel3.transform.localRotation = Quaternion.Euler(new Vector3(0, FirstLevelSlider.value, 0));
    }


    /// <summary>
    /// The slider value is negated about X, so a value of 30 gives the joint a local pitch of -30
    /// degrees.
    /// </summary>
    public void OnClickSecondLevelCrane()
    {
        CraneSecondLevel.transform.localRotation = Quaternion.Euler(new Vector3(-SecondLevelSlider.value, 0, 0));

        //mission5
        CraneSecondLevel1.transform.localRotation = Quaternion.Euler(new Vector3(-SecondLevelSlider.value, 0, 0));

        //mission6
        CraneSecondLevel2.transform.localRotation = Quaternion.Euler(new Vector3(-SecondLevelSlider.value, 0, 0));

        CraneSecondLevel3.transform.localRotation = Quaternion.Euler(new Vector3(-SecondLevelSlider.value, 0, 0));
    }


    public void OnClickThirdLevelCrane()
    {
        CraneThirdLevel.transform.localRotation = Quaternion.Euler(new Vector3(-ThirdLevelSlider.value, 0, 0));

        //mission5
        CraneThirdLevel1.transform.localRotation = Quaternion.Euler(new Vector3(-ThirdLevelSlider.value, 0, 0));

        //mission6
        CraneThirdLevel2.transform.localRotation = Quaternion.Euler(new Vector3(-ThirdLevelSlider.value, 0, 0));

        CraneThirdLevel3.transform.localRotation = Quaternion.Euler(new Vector3(-ThirdLevelSlider.value, 0, 0));
    }


    /// <summary>
    /// Unlike the second and third joints, this one uses the slider value unnegated.
    /// </summary>
    public void OnClickForthLevelCrane()
    {
        CraneForthLevel.transform.localRotation = Quaternion.Euler(new Vector3(ForthLevelSlider.value, 0, 0));

        //mission5
        CraneForthLevel1.transform.localRotation = Quaternion.Euler(new Vector3(ForthLevelSlider.value, 0, 0));

        //mission6
        CraneForthLevel2.transform.localRotation = Quaternion.Euler(new Vector3(ForthLevelSlider.value, 0, 0));

        CraneForthLevel3.transform.localRotation = Quaternion.Euler(new Vector3(ForthLevelSlider.value, 0, 0));
    }


    /// <summary>
    /// These four handlers are meant for pointer down and pointer up events, and they keep a static
    /// hold flag true only while the button is pressed.
    /// </summary>
    public void OnRightDown() {
        OnPressRight = true;
    }

    public void OnRightUp() {
        OnPressRight = false;
    }

    public void OnLeftDown() {
        OnPressLeft = true;
    }

    public void OnLeftUp() {
        OnPressLeft = false;
    }

    /// <summary>
    /// Starts the countdown, hides this mission's instruction panel and shows the pause button; the
    /// timer does not run until this is called.
    /// </summary>
    public void onClickCloseInstruction() {
        StartTimer = true;
        Instructions[SelectedMission].SetActive(false);
        Pausebtn.SetActive(true);
    }
    /// <summary>
    /// Raises Rotator by 1 each frame it is called and sets every rig's base yaw from it. Rotator
    /// is added to the y component of CraneFirstLevel's world rotation, which is a quaternion
    /// component and not an angle in degrees.
    /// </summary>
    public void onPressRight() {
        Rotator += 1;
        CraneFirstLevel.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
        //mission5
        CraneFirstLevel1.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
        CraneFirstLevel2.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
        CraneFirstLevel3.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
    }

    /// <summary>
    /// Mirrors onPressRight: Rotator falls by 1 per call, and all four bases are set from the same
    /// expression based on CraneFirstLevel.
    /// </summary>
    public void onPressLeft() {
        Rotator -= 1;
        CraneFirstLevel.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
        //mission5
        CraneFirstLevel1.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
        CraneFirstLevel2.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
        CraneFirstLevel3.transform.localRotation = Quaternion.Euler(new Vector3(0, CraneFirstLevel.transform.rotation.y + Rotator, 0));
    }

}
