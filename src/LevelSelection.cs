/*
 * Runs a level-select screen: it reads the saved coin count and the highest unlocked mission from
 * PlayerPrefs and shows the coins in a text field. It pops the mission buttons in with LeanTween
 * scale tweens and locks every button past the unlocked mission. The buttons are split across two
 * panels, indices 0–9 and 10–19, which the left and right handlers swap. Next and Back fade a
 * black overlay in and switch the active screen object. OnEnable fades the overlay out and then
 * deactivates it. Picking a mission stores its number under "MS" and loads one of two scenes.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public GameObject Current;
    public GameObject Next;
    public GameObject Back;

    public GameObject BlackScreen;
    public GameObject loading;

    public GameObject Panel1;
    public GameObject Panel2;

    /// <summary>
    /// Start and the panel handlers index up to 19, so this array needs at least 20 entries. Index
    /// i is the button for mission i.
    /// </summary>
    public GameObject[] Buttons = new GameObject[0];

    int PlayerCoin;
    public Text userCoin;

    /// <summary>
    /// Highest unlocked mission index. PlayerPrefs.GetInt returns 0 for a missing key, so on a
    /// fresh save only mission 0 is open.
    /// </summary>
    private int missionUnlocked;

    void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        // The 0.25 s delay matches the fade length, so the overlay is switched off only once it is
        // fully transparent.
        Invoke("DisableBlackScreen", 0.25f);

        // The coin display is refreshed each time the screen is re-enabled, while Start runs only
        // once.
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

        for (int i = 0; i < Buttons.Length; i++ )
        {
            LeanTween.scale(Buttons[i], new Vector3(0,0,0),0.2f);
        }
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }

    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

    IEnumerator Start()
    {
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

        missionUnlocked = PlayerPrefs.GetInt("Mission");

        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0, 0, 0), 0.2f);
        }

        // Waits for the 0.2 s shrink to finish before the buttons grow back to full size.
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }

        // Example: with missionUnlocked = 3, the Button components on indices 19 down to 4 are
        // disabled and indices 0–3 stay clickable. The locked buttons remain visible.
        for (int i = 19; i > missionUnlocked; i--)
        {
            Buttons[i].GetComponent<Button>().enabled = false;
        }
        
        // Expects missionUnlocked between 0 and 19. With 3, indices 0–3 hide their second child
        // and locked buttons keep it shown.
        for(int i = 0; i < missionUnlocked + 1; i++)
        {
            Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    void Update()
    {
    }

    public void OnClickNext()
    {
        Current.SetActive(false);
        // The overlay is activated before its alpha tween so the fade to opaque plays on a visible
        // object, while Current disappears at once.
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);
    }

    public void OnClickBack()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
    }

    public void OnClickRight()
    {
        // Every button shrinks, but only indices 10–19 grow again, so buttons 0–9 stay at scale
        // zero until OnClickLeft.
        Panel1.SetActive(false);

        for(int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0,0,0), 0.2f);
        }

        Panel2.SetActive(true);

        for (int i = 10; i < 20; i++ )
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }
    }

    /// <summary>
    /// Mirrors OnClickRight: shows Panel1 and grows only indices 0–9, leaving 10–19 at scale zero.
    /// </summary>
    public void OnClickLeft()
    {
        Panel2.SetActive(false);
        
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0, 0, 0), 0.2f);
        }

        Panel1.SetActive(true);

        for (int i = 0; i < 10; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }
    }

    /// <summary>
    /// The mission number arrives as a string, for example from a button's click event. "12" stores
    /// 12 under "MS". Strings "0"–"17" load "Scene Baked", "18" and "19" load "DayTime", and any
    /// other string does nothing. The loading object is shown before each scene load call.
    /// </summary>
    public void OnClickPlayMission(string mission)
    {
        if (mission == "0")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 0);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "1")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 1);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "2")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 2);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "3")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 3);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "4")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 4);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "5")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 5);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "6")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 6);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "7")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 7);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "8")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 8);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "9")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 9);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "10")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 10);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "11")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 11);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "12")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 12);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "13")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 13);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "14")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 14);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "15")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 15);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "16")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 16);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "17")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 17);
            Application.LoadLevel("Scene Baked");
        }
        else if (mission == "18")
        {
            // Missions 18 and 19 are the only ones that load the "DayTime" scene.
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 18);
            Application.LoadLevel("DayTime");
        }
        else if (mission == "19")
        {
            loading.gameObject.SetActive(true);
            PlayerPrefs.SetInt("MS", 19);
            Application.LoadLevel("DayTime");
        }
    }
}
