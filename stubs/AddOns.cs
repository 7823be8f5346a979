// Stand-ins for outside add-ons that no registry serves: a car controller's camera and settings,
// a minimap, an ad service (plain stand-ins) and a tween library (small but working).
using System.Collections;
using UnityEngine;

/// <summary>The car controller's camera: follows playerCar.</summary>
public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

/// <summary>The car controller's shared settings.</summary>
public class RCC_Settings
{
    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ??= new RCC_Settings();
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

/// <summary>The minimap: centres on playerTransform. Draws nothing here.</summary>
public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

/// <summary>The ad service: prints that an interstitial was shown.</summary>
public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public void ShowInterstitial(int index) => PlayerLoop.Log("ad: interstitial " + index);
}

/// <summary>Tweens: each call moves its target to the value over the time, in scaled time, as frames pass.</summary>
public static class LeanTween
{
    public static void alpha(RectTransform target, float to, float time)
    {
        float from = target.alpha;
        PlayerLoop.Run(Tween(time, t => target.alpha = from + (to - from) * t));
    }

    public static void scale(GameObject target, Vector3 to, float time)
    {
        var from = target.transform.localScale;
        PlayerLoop.Run(Tween(time, t => target.transform.localScale =
            new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t)));
    }

    static IEnumerator Tween(float time, Action<float> apply)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            apply(t / time);
            yield return null;
        }
        apply(1);
    }
}
