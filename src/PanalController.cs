/*
 * Moves between menu panels with a fade. Enabling a panel resets the time scale and fades its
 * black overlay out. Next and Back activate the target panel, fade the overlay in and deactivate
 * the current panel shortly after.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanalController : MonoBehaviour
{
    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    public GameObject BlackScreen;

    private void OnEnable()
    {
        // Invoke runs on scaled time, so a time scale left at 0 would stop DisableBlackScreen from
        // ever firing.
        Time.timeScale = 1;
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(),0,0.25f);
        Invoke("DisableBlackScreen",0.25f);
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClickNext()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);
        // The 0.1 s delay keeps Current visible while Next becomes active; the string must match
        // the method name exactly.
        Invoke("DisableCurrent",0.1f);
    }

    public void DisableCurrent()
    {
        Current.SetActive(false);
    }
    
    public void OnClickBack()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
        Invoke("DisableCurrent",0.1f);
    }

    public void OnClickExit()
    {

    }

    public void OnSetting()
    {

    }

    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
    }

    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.alnovan.real.road.construction.simulator.city.builder.heavy.road.river");
    }
}
