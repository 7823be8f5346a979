// One test a job, driven through the player's scenes, frames and commands; statics, saved keys and
// Time.timeScale are shared, so the tests run one at a time, each on a fresh saved-keys file.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly List<string> log = new();

    /// <summary>
    /// xUnit makes a new instance for each test. So every test starts with its own empty saved-keys
    /// file, a fresh log, time scale 1 and volume 1. Scenes are rebuilt by Player.Start.
    /// </summary>
    public JobTests()
    {
        // PlayerPrefs.Path reads this variable on every access, so the new file is used at once.
        // The temp file exists but is empty, which reads as no saved keys.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        // Log lines are collected instead of printed, so tests can assert on sounds, ads, URLs and
        // quit.
        PlayerLoop.Log = log.Add;
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    static void Do(params string[] commands) => Array.ForEach(commands, Player.Do);
    /// <summary>
    /// Throws if no object has that name, because Find then gives null.
    /// </summary>
    static bool Active(string name) => Player.Find(name).activeInHierarchy;
    static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
    /// <summary>
    /// PanelsMoveOnWithAnAdAndBack shows a panel hiding only after frames pass. The wait lets both
    /// panel switches finish before level buttons are used.
    /// </summary>
    static void OpenMissions() => Do("click Play", "click ModeNext", "wait 0.3");

    /// <summary>Starts the menu with missions up to unlocked open and plays the mission from its button.</summary>
    static void Play(int mission, int unlocked = 19)
    {
        PlayerPrefs.SetInt("Mission", unlocked);
        Player.Start();
        OpenMissions();
        if (mission >= 10) Do("click Right");
        Do("click Level" + mission);
    }

    [Fact]
    public void FirstLaunchWritesDefaultKeysAndKeepsSavedOnes()
    {
        Player.Start();
        // A fresh file is expected to get thirteen keys, all 0 except V1L at 1. A later Start
        // keeps PlayerCoins at 500 but sets V1L back to 1.
        Assert.Equal(13, PlayerPrefs.All().Count);
        Assert.All(PlayerPrefs.All(), key => Assert.Equal(key.Key == "V1L" ? 1 : 0, key.Value));
        PlayerPrefs.SetInt("PlayerCoins", 500);
        PlayerPrefs.SetInt("V1L", 0);
        Player.Start();
        Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
    }

    [Fact]
    public void MenuOpensDialogsLinksQuitsAndPlaysSounds()
    {
        Player.Start();
        Do("click Settings", "click Exit", "click MoreGames");
        // Opening the exit dialog leaves the settings dialog open, so both are active.
        Assert.True(Active("SettingDialog") && Active("ExitDialog"));
        Assert.Contains("sound: click (volume 1)", log);
        Assert.Contains(log, line => line.StartsWith("URL opened: https://play.google.com/store/apps/dev"));
        Do("buy", "wait 0.1");
        // The buy flag is set once and six frames pass, yet exactly one buy sound must be logged.
        Assert.Single(log, "sound: buy (volume 1)");
        Do("click No");
        Assert.False(Active("ExitDialog"));
        Do("click Exit", "click Yes");
        Assert.Contains("quit", log);
    }

    [Fact]
    public void SettingsSaveAndRestoreSteeringAndSound()
    {
        Player.Start();
        Do("click Settings", "click Tilt", "click SoundOf");
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Volume is reset by hand, so the next Start must restore 0 from the saved Sound key.
        AudioListener.volume = 1;
        Player.Start();
        Do("click Settings");
        Assert.True(Active("TiltTick"));
        Assert.False(Active("UITick"));
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void PanelsMoveOnWithAnAdAndBack()
    {
        Player.Start();
        Do("click Play");
        // The ad is logged by the click itself, while MainPanel stays active until frames pass.
        Assert.Contains("ad: interstitial 0", log);
        Assert.True(Active("ModePanel") && Active("MainPanel"));
        Do("wait 0.1");
        Assert.False(Active("MainPanel"));
        Do("click ModeBack", "wait 0.1");
        Assert.True(Active("MainPanel"));
        Assert.False(Active("ModePanel"));
    }

    [Fact]
    public void MissionPickerLocksPagesAndLoads()
    {
        PlayerPrefs.SetInt("PlayerCoins", 700);
        PlayerPrefs.SetInt("Mission", 4);
        Player.Start();
        OpenMissions();
        Assert.Equal("700", Get<Text>("Coins").text);
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(i <= 4, Get<Button>("Level" + i).enabled);
            Assert.Equal(i > 4, Player.Find("Lock" + i).activeSelf);
        }
        Do("click Right", "click Level12");
        Assert.True(Active("Panel2"));
        Assert.False(Active("Panel1"));
        var picker = Get<LevelSelection>("MissionsPanel");
        // The string 20 is beyond the twenty missions, and the menu, level 0, must stay loaded.
        // The string 18 loads level 2, DayTime.
        picker.OnClickPlayMission("20");
        Do("wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        picker.OnClickPlayMission("18");
        Do("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Player.Start();
        OpenMissions();
        Do("click Level3");
        // Level3 saves MS as 3 and loads level 1, Scene Baked.
        Assert.Equal(3, PlayerPrefs.GetInt("MS"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MissionSetUpShowsItsVehicleAndControls()
    {
        Play(4);
        Assert.True(Active("Mission4") && Active("Instruction4") && Active("CraneControls") && Active("Right"));
        Assert.False(Active("CarController") || Active("Map"));
        // Both the camera and the map follow the chosen mission's vehicle.
        Assert.Equal("Vehicle4", Get<RCC_Camera>("MainCamera").playerCar.name);
        Assert.Equal("Vehicle4", Player.Find("Map").GetComponent<MapCanvasController>().playerTransform.name);
        Assert.True(Active("Instruction"));
        Do("wait 2");
        Assert.False(Active("Instruction"));
    }

    [Fact]
    public void TimerWaitsForTheInstructionFreezesWhilePausedAndFailsOnce()
    {
        Play(3);
        // The timer must not run while the instruction is open or the game is paused, so 100
        // seconds of each fail nothing. After Resume, mission 3's limit of 60 + 10 × 3 = 90
        // seconds ends within the 92-second wait.
        Do("wait 100");
        Assert.False(Active("FailedPanel"));
        Do("click CloseInstruction", "click Pause", "wait 100");
        Assert.False(Active("FailedPanel"));
        log.Clear();
        Do("click Resume", "wait 92");
        Assert.True(Active("FailedPanel"));
        Assert.Equal(0, Time.timeScale);
        // Failing shows one ad, not one per frame, and leaves time stopped.
        Assert.Single(log, "ad: interstitial 0");
    }

    [Fact]
    public void CompletionPaysUnlocksAndMovesOn()
    {
        PlayerPrefs.SetInt("PlayerCoins", 100);
        Play(3, unlocked: 3);
        Do("click CloseInstruction", "click Pause", "click Resume", "finish");
        Assert.True(Active("CompletePanel"));
        // Mission 3 is expected to add 4000 coins to the 100 saved and to unlock mission 4.
        Assert.Equal(4100, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(4, PlayerPrefs.GetInt("Mission"));
        Do("click Next");
        Assert.True(Active("Mission4"));
        Do("finish", "click Restart");
        Assert.True(Active("Mission4"));
        Do("finish", "click Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void UnlockOnlyRisesAndStaysBelowSixteen()
    {
        // Finishing mission 15 leaves Mission at 15, and finishing mission 2 later does not lower
        // it.
        Play(15, unlocked: 15);
        Do("finish");
        Assert.Equal(15, PlayerPrefs.GetInt("Mission"));
        Play(2, unlocked: 15);
        Do("finish");
        Assert.Equal(15, PlayerPrefs.GetInt("Mission"));
    }

    [Fact]
    public void CraneSlidersTurnEveryRigAndHoldingTurnsTheBase()
    {
        Play(4);
        // Slider1 turns each base about y, Slider2 and Slider3 tilt their arms by the negated
        // value about x, and Slider4 tilts by the plain value.
        Do("slide Slider1 40", "slide Slider2 30", "slide Slider3 20", "slide Slider4 10");
        for (int rig = 0; rig < 4; rig++)
        {
            Assert.Equal(Quaternion.Euler(new Vector3(0, 40, 0)), Player.Find($"Crane{rig}").transform.localRotation);
            Assert.Equal(Quaternion.Euler(new Vector3(-30, 0, 0)), Player.Find($"Crane{rig}Arm1").transform.localRotation);
            Assert.Equal(Quaternion.Euler(new Vector3(-20, 0, 0)), Player.Find($"Crane{rig}Arm2").transform.localRotation);
            Assert.Equal(Quaternion.Euler(new Vector3(10, 0, 0)), Player.Find($"Crane{rig}Arm3").transform.localRotation);
        }
        // Holding Right for one second must turn base 0 away from 40 degrees. After up, another
        // second must leave it unchanged.
        Do("down Right", "wait 1");
        var turned = Player.Find("Crane0").transform.localRotation;
        Assert.NotEqual(Quaternion.Euler(new Vector3(0, 40, 0)), turned);
        Do("up Right", "wait 1");
        Assert.Equal(turned, Player.Find("Crane0").transform.localRotation);
    }

    [Fact]
    public void DropsSetTheAnimatorAndShowMudOrLogs()
    {
        Play(3);
        // In mission 3, Btn1 sets Drop on mission 1's Animator and shows Mud but not Logs. In
        // mission 7, Btn4 sets mission 6's Animator and shows Logs.
        Do("click Btn1");
        Assert.True(Get<Animator>("Mission1").bools["Drop"]);
        Assert.True(Active("Mud"));
        Assert.False(Active("Logs"));
        Play(7);
        Do("click Btn4");
        Assert.True(Get<Animator>("Mission6").bools["Drop"]);
        Assert.True(Active("Logs"));
    }

    [Fact]
    public void WaterWetsAndClearsOnlyWhileTheShowerIsOn()
    {
        Play(9);
        // With the shower turned off again, hits change nothing. With it on, one hit wets Road and
        // another hides Debris.
        Do("click WaterOn", "click WaterOff", "hit Road", "hit Debris");
        Assert.Equal("Dry", Get<Renderer>("Road").material.name);
        Assert.True(Active("Debris"));
        Do("click WaterOn", "hit Road", "hit Debris");
        Assert.True(Active("WaterShower"));
        Assert.Equal("Wet", Get<Renderer>("Road").material.name);
        Assert.False(Active("Debris"));
    }
}
