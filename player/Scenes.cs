// The build's scenes, made in code as the editor would have saved them: named objects wired to the
// scripts' public fields, and buttons wired to their handlers. Art is left out: materials and clips
// are blank, named placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Press and release handlers of the hold buttons in the loaded scene.</summary>
    public static readonly Dictionary<GameObject, (Action down, Action up)> Holds = new();

    /// <summary>
    /// PlayerLoop.Load calls this with the scene's name. Every name but MainMenu, so both Scene
    /// Baked and DayTime, gets the mission scene. Holds is cleared first because its keys belong to
    /// the scene just dropped.
    /// </summary>
    public static void Build(string name)
    {
        Holds.Clear();
        if (name == "MainMenu") MainMenu();
        else Mission();
    }

    /// <summary>
    /// Makes a fresh object holding one component of type T. The component takes the object's name,
    /// which is what Player.Find looks up.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        new GameObject(name, parent, active).AddComponent<T>();

    /// <summary>
    /// onClick may be null, as it is for hold buttons, and Player then ignores click commands on
    /// the button.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick, bool active = true)
    {
        var button = Add<Button>(name, parent, active);
        button.onClick = onClick;
        return button.gameObject;
    }

    static void MainMenu()
    {
        // BlackScreen is the only object in either scene made with ui: true. So it alone has the
        // RectTransform alpha that LeanTween.alpha fades.
        var black = new GameObject("BlackScreen", ui: true);
        var menu = Add<MainUtill>("Menu");
        menu.AS = menu.gameObject.AddComponent<AudioSource>();
        // The clip names become the log lines "sound: click" and "sound: buy" when an AudioSource
        // plays them.
        menu.ACC = new[] { new AudioClip("click"), new AudioClip("buy") };
        menu.BlackScreen = black;
        // Every menu button made through this helper calls OnBtnClickSound before its own handler.
        GameObject Sounding(string name, GameObject parent, Action onClick) =>
            Button(name, parent, () => { menu.OnBtnClickSound(); onClick(); });

        // The dialog starts hidden, so Player ignores clicks on its buttons until a handler shows
        // it.
        var dialog = menu.Setting = new GameObject("SettingDialog", active: false);
        var settings = dialog.AddComponent<setting>();
        settings.SoundOn = Sounding("SoundOn", dialog, settings.OnClickSoundon);
        settings.SoundOf = Sounding("SoundOf", dialog, settings.OnClickSoundof);
        settings.OnClickUI = Sounding("UI", dialog, settings.OnClickUiButton);
        settings.OnClickSteering = Sounding("Steering", dialog, settings.OnClickSteeringButton);
        settings.OnClickTilt = Sounding("Tilt", dialog, settings.OnClickTiltButton);
        settings.UITick = new GameObject("UITick", dialog);
        settings.SteeringTick = new GameObject("SteeringTick", dialog);
        settings.TiltTick = new GameObject("TiltTick", dialog);
        // Close hides the dialog through the menu's DisableGameObject rather than calling
        // SetActive directly.
        Sounding("Close", dialog, () => menu.DisableGameObject(dialog));

        var exit = menu.Exit = new GameObject("ExitDialog", active: false);
        Sounding("Yes", exit, menu.OnClickYes);
        Sounding("No", exit, () => menu.DisableGameObject(exit));

        // Only MainPanel starts active. The three panel controllers chain MainPanel to ModePanel
        // to MissionsPanel, each holding its own panel as Current and sharing one black screen.
        var main = new GameObject("MainPanel");
        var mode = new GameObject("ModePanel", active: false);
        var missions = new GameObject("MissionsPanel", active: false);
        var first = main.AddComponent<PanalController>();
        (first.Current, first.Next, first.BlackScreen) = (main, mode, black);
        Sounding("Play", main, first.OnClickNext);
        Sounding("Settings", main, menu.OnClickSetting);
        Sounding("Exit", main, menu.OnClickExit);
        Sounding("MoreGames", main, menu.OnClickMoreGames);
        Sounding("RateUs", main, menu.OnClickRatesUs);
        var second = mode.AddComponent<PanalController>();
        (second.Current, second.Next, second.Back, second.BlackScreen) = (mode, missions, main, black);
        Sounding("ModeNext", mode, second.OnClickNext);
        Sounding("ModeBack", mode, second.OnClickBack);
        Sounding("ModeSettings", mode, () => menu.EnableGameObject(dialog));
        Sounding("ModeMoreGames", mode, second.OnClickMoreGames);
        Sounding("ModeRateUs", mode, second.OnClickRatesUs);

        var picker = missions.AddComponent<LevelSelection>();
        (picker.Current, picker.Next, picker.Back, picker.BlackScreen) = (missions, main, mode, black);
        picker.loading = new GameObject("Loading", active: false);
        picker.userCoin = Add<Text>("Coins", missions);
        picker.Panel1 = new GameObject("Panel1", missions);
        // Panel2 starts hidden, so levels 10 to 19 need click Right first, and their buttons are
        // ignored until then.
        picker.Panel2 = new GameObject("Panel2", missions, false);
        Sounding("Right", picker.Panel1, picker.OnClickRight);
        Sounding("Left", picker.Panel2, picker.OnClickLeft);
        Sounding("MissionsHome", missions, picker.OnClickNext);
        Sounding("MissionsBack", missions, picker.OnClickBack);
        picker.Buttons = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            // mission is declared inside the loop body, so each lambda captures its own string,
            // "0" to "19". A lambda capturing i would see the value after the loop ends.
            string mission = i.ToString();
            var level = picker.Buttons[i] = Sounding("Level" + i, i < 10 ? picker.Panel1 : picker.Panel2,
                () => picker.OnClickPlayMission(mission));
            // The label counts from one, so the button Level0 reads Mission 1.
            Add<Text>("Label" + i, level).text = "Mission " + (i + 1);
            new GameObject("Lock" + i, level);
        }
    }

    /// <summary>Scene Baked, and DayTime, its twin for missions 18 and 19.</summary>
    static void Mission()
    {
        // Each of the twenty missions gets a hidden root with one vehicle child and an instruction
        // under GameplayPanel. Each instruction has its own CloseInstruction button and a time
        // limit.
        var game = Add<Gameplay>("Gameplay");
        var panel = game.GameplayPanel = new GameObject("GameplayPanel");
        game.Missions = new GameObject[20];
        game.Instructions = new GameObject[20];
        game.MissionsTime = new float[20];
        for (int i = 0; i < 20; i++)
        {
            game.Missions[i] = new GameObject("Mission" + i, active: false);
            new GameObject("Vehicle" + i, game.Missions[i]);
            game.Instructions[i] = new GameObject("Instruction" + i, panel, false);
            // All twenty close buttons share one name, and Find picks the one whose instruction is
            // active.
            Button("CloseInstruction", game.Instructions[i], game.onClickCloseInstruction);
            // The limit grows by ten seconds per mission: mission 0 has 60, mission 3 has 90 and
            // mission 19 has 250.
            game.MissionsTime[i] = 60 + 10 * i;
        }
        // Only missions 1, 4, 5, 6 and 7 get an Animator.
        game.Mission1 = game.Missions[1].AddComponent<Animator>();
        game.Mission4 = game.Missions[4].AddComponent<Animator>();
        game.Mission5 = game.Missions[5].AddComponent<Animator>();
        game.Mission6 = game.Missions[6].AddComponent<Animator>();
        game.Mission7 = game.Missions[7].AddComponent<Animator>();
        game.Instruction = new GameObject("Instruction", panel, false);
        game.WaterShower = new GameObject("WaterShower", active: false);
        game.MainCamera = Add<RCC_Camera>("MainCamera").gameObject;
        game.Map = Add<MapCanvasController>("Map");

        // This builds four cranes of four joints each. Joint 0 is a root, and parent = arm++ keeps
        // the previous joint as parent, so Crane2Arm3 sits under Crane2Arm2, Crane2Arm1 and
        // Crane2. At arm 0, parent is still −1, so the joint has no parent.
        var rigs = new Transform[4, 4];
        for (int rig = 0; rig < 4; rig++)
            for (int arm = 0, parent = -1; arm < 4; parent = arm++)
                rigs[rig, arm] = new GameObject(arm == 0 ? $"Crane{rig}" : $"Crane{rig}Arm{arm}",
                    parent < 0 ? null : rigs[rig, parent].gameObject).transform;
        (game.CraneFirstLevel, game.CraneSecondLevel, game.CraneThirdLevel, game.CraneForthLevel) = (rigs[0, 0], rigs[0, 1], rigs[0, 2], rigs[0, 3]);
        (game.CraneFirstLevel1, game.CraneSecondLevel1, game.CraneThirdLevel1, game.CraneForthLevel1) = (rigs[1, 0], rigs[1, 1], rigs[1, 2], rigs[1, 3]);
        (game.CraneFirstLevel2, game.CraneSecondLevel2, game.CraneThirdLevel2, game.CraneForthLevel2) = (rigs[2, 0], rigs[2, 1], rigs[2, 2], rigs[2, 3]);
        (game.CraneFirstLevel3, game.CraneSecondLevel3, game.CraneThirdLevel3, game.CraneForthLevel3) = (rigs[3, 0], rigs[3, 1], rigs[3, 2], rigs[3, 3]);

        // The crane controls start hidden. Each slider's onValueChanged is the Gameplay handler
        // for one joint level, and that handler is called by the slide command.
        var crane = game.CraneControls = new GameObject("CraneControls", panel, false);
        (game.FirstLevelSlider = Add<Slider>("Slider1", crane)).onValueChanged = game.OnClickFirstLevelCrane;
        (game.SecondLevelSlider = Add<Slider>("Slider2", crane)).onValueChanged = game.OnClickSecondLevelCrane;
        (game.ThirdLevelSlider = Add<Slider>("Slider3", crane)).onValueChanged = game.OnClickThirdLevelCrane;
        (game.ForthLevelSlider = Add<Slider>("Slider4", crane)).onValueChanged = game.OnClickForthLevelCrane;
        // Left and Right are hold buttons: hidden at first and without an onClick, so they respond
        // only to down and up.
        game.ExtraCraneControl1 = Hold("Left", panel, game.OnLeftDown, game.OnLeftUp);
        game.ExtraCraneControl2 = Hold("Right", panel, game.OnRightDown, game.OnRightUp);
        game.ExtraControl3 = new GameObject("ExtraControl3", panel, false);
        game.CarController = new GameObject("CarController", panel, false);
        game.Btn1 = Button("Btn1", panel, game.OnClickDrop, false);
        game.Btn2 = new GameObject("Btn2", panel, false);
        // WaterOn and WaterOff sit under Btn2, so they become usable only when Btn2 is shown.
        Button("WaterOn", game.Btn2, game.OnClickWaterShower);
        Button("WaterOff", game.Btn2, game.OnClickWaterShowerOf);
        game.Btn3 = Button("Btn3", panel, game.OnClickDropLogs5, false);
        game.Btn4 = Button("Btn4", panel, game.OnClickDropLogs6, false);
        game.btn5 = Button("btn5", panel, game.OnClickDropLogs, false);
        game.Pausebtn = Button("Pause", panel, game.OnClickPause, false);
        game.TimerTxt = Add<Text>("Timer", panel);

        // The end panels are roots, not children of GameplayPanel, so hiding that panel does not
        // hide them.
        game.MissionCompletePanal = new GameObject("CompletePanel", active: false);
        game.MissionFailedPanel = new GameObject("FailedPanel", active: false);
        game.PausePanel = new GameObject("PausePanel", active: false);
        game.loadingPanel = new GameObject("Loading", active: false);
        Button("Resume", game.PausePanel, game.OnclickResume);
        game.Next = Button("Next", game.MissionCompletePanal, game.OnclickNext);
        // Each of these three panels gets its own Restart and Menu buttons with the same names,
        // and Player uses whichever is active.
        foreach (var end in new[] { game.MissionCompletePanal, game.MissionFailedPanel, game.PausePanel })
        {
            Button("Restart", end, game.OnclickRestart);
            Button("Menu", end, game.OnclickMainMenu);
        }

        var road = new GameObject("Road");
        // Road starts with the material Dry, and ChangeMaterial holds Wet as its target. The hit
        // command aims particle hits at this object.
        road.AddComponent<Renderer>().material = new Material("Dry");
        road.AddComponent<ChangeMaterial>().target = new Material("Wet");
        Add<ObjectDisabler>("Debris");
        // Mud and Logs start hidden. DropMud and LogShower show them once their static flags are
        // set.
        Add<DropMud>("MudDropper").Mud = new GameObject("Mud", active: false);
        Add<LogShower>("LogDropper").Logs = new GameObject("Logs", active: false);
    }

    static GameObject Hold(string name, GameObject parent, Action down, Action up)
    {
        // Hidden, and with no onClick, so only the down and up commands reach it through Holds.
        var button = Button(name, parent, null, false);
        Holds[button] = (down, up);
        return button;
    }
}
