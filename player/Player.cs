// The console player: does Unity's part for the game's scripts. It loads the scenes (Scenes.cs),
// runs the frames and turns typed commands into clicks, slides, holds and particle hits.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every command goes through Do, so each console line and each test step costs at least one frame,
/// and the scene state lives in PlayerLoop rather than in this class.
/// </summary>
public static class Player
{
    /// <summary>
    /// The loop stops when Application.Quit sets PlayerLoop.Quitting or when standard input ends,
    /// where ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; !PlayerLoop.Quitting && (line = Console.ReadLine()) != null;) Do(line);
    }

    /// <summary>Loads scene 0, MainMenu, and runs its first frame.</summary>
    public static void Start()
    {
        // BuildScene must be set before the load, because PlayerLoop.Load calls it when a frame
        // picks up the pending scene.
        PlayerLoop.BuildScene = Scenes.Build;
        Application.LoadLevel(0);
        // LoadLevel only marks scene 0 as pending. This frame builds the scene, calls OnEnable on
        // its active objects, and then runs Start and Update.
        PlayerLoop.Frame();
    }

    /// <summary>The object of the loaded scene with that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        PlayerLoop.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    /// <summary>Echoes and runs one command, then one frame passes.</summary>
    public static void Do(string line)
    {
        PlayerLoop.Log("> " + line);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Several objects can share a name, such as the Restart and Menu buttons on each end panel
        // or the twenty CloseInstruction buttons. Find picks an active one.
        var target = words.Length > 1 ? Find(words[1]) : null;
        var button = target?.GetComponent<Button>();
        // A button that is hidden or disabled, such as a locked level, leaves usable false. Its
        // command then falls to the ignored case instead of running the handler.
        bool usable = target != null && target.activeInHierarchy && button is { enabled: true };
        switch (words[0])
        {
            // Hold buttons have no onClick, so a click on Left or Right is ignored. They answer
            // only down and up, through Scenes.Holds.
            case "click" when usable && button.onClick != null:
                button.onClick();
                break;
            case "down" when usable && Scenes.Holds.ContainsKey(target):
                Scenes.Holds[target].down();
                break;
            case "up" when usable && Scenes.Holds.ContainsKey(target):
                Scenes.Holds[target].up();
                break;
            // This case is reached when a guard above failed: the object is missing, hidden or
            // disabled, or it lacks the handler.
            case "click" or "down" or "up":
                PlayerLoop.Log("ignored: " + words[1]);
                break;
            // The third word is the new value. It is stored before onValueChanged runs, because
            // that Action takes no argument.
            case "slide" when target?.GetComponent<Slider>() is Slider slider:
                slider.value = float.Parse(words[2]);
                slider.onValueChanged();
                break;
            case "hit" when target != null:
                // Sends OnParticleCollision to each script on the target, with WaterShower as the
                // other object, which is how a particle hit arrives.
                target.SendMessage("OnParticleCollision", Find("WaterShower"));
                break;
            case "show" when target != null:
                Show(target);
                break;
            case "finish":
                // This only sets a static flag. Nothing follows until a script reads it, at the
                // earliest in the frame that ends this command.
                Gameplay.MissionCompleteTrigger = true;
                break;
            case "buy":
                MainUtill.PlayBuySound = true;
                break;
            case "wait":
                // Frames 1 to frames − 1 run here, and the frame at the end of Do makes the last
                // one. So wait 2 gives 119 + 1 = 120 frames, and a fractional count rounds up.
                float frames = float.Parse(words[1]) * 60;
                for (int frame = 1; frame < frames; frame++) PlayerLoop.Frame();
                break;
            case "state":
                var steering = RCC_Settings.Instance;
                // These are the first camera and map components in creation order. In the menu
                // scene there are none, and the ?. makes their names print empty.
                var camera = PlayerLoop.Objects.Select(o => o.GetComponent<RCC_Camera>()).FirstOrDefault(c => c != null);
                var map = PlayerLoop.Objects.Select(o => o.GetComponent<MapCanvasController>()).FirstOrDefault(m => m != null);
                PlayerLoop.Log($"scene {Application.levels[Application.loadedLevel]}, timeScale {Time.timeScale}, " +
                    $"volume {AudioListener.volume}, accelerometer {steering.useAccelerometerForSteering}, " +
                    $"wheel {steering.useSteeringWheelForSteering}, camera {camera?.playerCar?.name}, map {map?.playerTransform?.name}");
                break;
            case "prefs":
                PlayerLoop.Log(string.Join(", ", PlayerPrefs.All().Select(p => p.Key + "=" + p.Value)));
                break;
            default:
                PlayerLoop.Log("unknown command or object: " + line);
                break;
        }
        // Each command, including ignored and unknown ones, ends with one frame, so handlers'
        // effects are visible before the next command. An empty line returns earlier, without a
        // frame.
        PlayerLoop.Frame();
    }

    static void Show(GameObject target)
    {
        var t = target.transform;
        var (x, y, z, w) = (t.localRotation.x, t.localRotation.y, t.localRotation.z, t.localRotation.w);
        // Euler angles of a rotation made z, then x, then y, as Quaternion.Euler makes it.
        float Degrees(float radians) => MathF.Round(radians * 180 / MathF.PI, 1);
        // The clamp keeps the Asin argument within ±1 when rounding pushes it past, which would
        // otherwise give NaN. Example: Quaternion.Euler(0, 40, 0) is (0, sin 20°, 0, cos 20°),
        // which gives asin 0 = 0, atan2(sin 40°, cos 40°) = 40 and atan2(0, 1) = 0, printed as (0,
        // 40, 0).
        var parts = new List<string>
        {
            $"{target.name}: active {target.activeSelf}, in hierarchy {target.activeInHierarchy}",
            $"rotation ({Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)))}, " +
            $"{Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)))}, " +
            $"{Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)))})",
            $"scale ({t.localScale.x:0.##}, {t.localScale.y:0.##}, {t.localScale.z:0.##})",
        };
        if (target.GetComponent<Text>() is Text text) parts.Add("text " + text.text);
        if (target.GetComponent<Slider>() is Slider slider) parts.Add("value " + slider.value);
        if (target.GetComponent<Button>() is Button button) parts.Add("button enabled " + button.enabled);
        if (target.GetComponent<Renderer>() is Renderer renderer) parts.Add("material " + renderer.material.name);
        if (target.GetComponent<Animator>() is Animator animator)
            parts.Add("animator " + string.Join(" ", animator.bools.Select(b => b.Key + "=" + b.Value)));
        // Only objects made with ui: true have a RectTransform, so only those print an alpha.
        if (t is RectTransform rect) parts.Add($"alpha {rect.alpha:0.##}");
        PlayerLoop.Log(string.Join(", ", parts));
    }
}
