/*
 * Seeds default values for saved settings, progress and coin keys in PlayerPrefs the first time
 * the menu starts, and provides button handlers for panels, store links, quitting and sound
 * effects. Other code can ask for the purchase sound by setting the static PlayBuySound flag,
 * which Update polls each frame and plays through the shared AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainUtill : MonoBehaviour
{
    /// <summary>
    /// Static so any script can raise it without a reference; it is cleared after one playback, so
    /// each request plays the sound once.
    /// </summary>
    public static bool PlayBuySound = false;

    public AudioSource AS;
    /// <summary>
    /// Index 0 is the button click and index 1 the purchase sound; the array starts empty, so both
    /// entries must be assigned before either sound method runs.
    /// </summary>
    public AudioClip[] ACC = new AudioClip[0];

    public GameObject BlackScreen;

    public GameObject Setting;
    public GameObject Exit;
    void Start()
    {
        // Each block writes 0 only when the key is absent, so saved choices survive restarts and
        // later GetInt reads always find a value.
        if (PlayerPrefs.HasKey("Control"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Control", 0);
        }

        if (PlayerPrefs.HasKey("Sound"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }





        if (PlayerPrefs.HasKey("VS"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("VS", 0);
        }

        if (PlayerPrefs.HasKey("MS"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("MS", 0);
        }

        if (PlayerPrefs.HasKey("ML"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("ML", 0);
        }

        // Unlike the other keys, V1L is written as 1 on every start, whether or not it already
        // exists.
        if (PlayerPrefs.HasKey("V1L"))
        {
            PlayerPrefs.SetInt("V1L", 1);
        }
        else
        {
            PlayerPrefs.SetInt("V1L", 1);
        }

        if (PlayerPrefs.HasKey("V2L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V2L", 0);
        }

        if (PlayerPrefs.HasKey("V3L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V3L", 0);
        }

        if (PlayerPrefs.HasKey("V4L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V4L", 0);
        }

        if (PlayerPrefs.HasKey("V5L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V5L", 0);
        }

        if (PlayerPrefs.HasKey("V6L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V6L", 0);
        }




        if (PlayerPrefs.HasKey("Mission"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Mission", 0);
        }

        if (PlayerPrefs.HasKey("PlayerCoins"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("PlayerCoins", 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayBuySound == true)
        {
            // The flag is cleared before playing so the next frame does not restart the clip.
            PlayBuySound = false;
            OnBuySound();
        }
    }

    public void DisableGameObject(GameObject Target)
    {
        Target.SetActive(false);
    }

    public void EnableGameObject(GameObject Target)
    {
        Target.SetActive(true);
    }

    public void OnClickExit()
    {
        Exit.SetActive(true);
    }

    public void OnClickSetting()
    {
        Setting.SetActive(true);
    }

    public void OnClickMoreGames()
    {
        // Both link handlers pass the address to the OS, which opens it in a browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
    }

    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.alnovan.real.road.construction.simulator.city.builder.heavy.road.river");
    }

    public void OnClickYes()
    {
        Application.Quit();
    }

    public void OnBtnClickSound() 
    {
        AS.clip = ACC[0];
        AS.Play();
    }

    public void OnBuySound()
    {
        AS.clip = ACC[1];
        AS.Play();
    }
}
