/*
 * Restores and changes the saved control scheme and sound choice in the settings panel. Start
 * reads the Control and Sound keys and calls the matching button handler. Every choice, whether
 * saved or clicked, therefore goes through the same code, which shows one tick, writes the key and
 * applies the setting.
 */
using UnityEngine;

public class setting : MonoBehaviour
{
    public GameObject SoundOn;
    public GameObject SoundOf;

    public GameObject OnClickUI;
    public GameObject OnClickSteering;
    public GameObject OnClickTilt;

    public GameObject UITick;
    public GameObject SteeringTick;
    public GameObject TiltTick;
    // Start is called before the first frame update
    void Start()
    {
        // Control 0 selects the UI option, 1 the steering wheel and 2 tilt; any other value leaves
        // the ticks and RCC_Settings as they are.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            OnClickUiButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            OnClickSteeringButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            OnClickTiltButton();
        }

        // Sound 0 means on and 1 means off; any other value leaves the volume and buttons
        // unchanged.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            OnClickSoundon();
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            OnClickSoundof();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClickUiButton()
    {
        
        UITick.SetActive(true);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 0);
        // Both RCC_Settings flags are set on every choice, so switching back from steering or tilt
        // turns the other mode off.
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;

    }

    public void OnClickSteeringButton()
    {
        
        UITick.SetActive(false);
        SteeringTick.SetActive(true);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 1);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }

    public void OnClickTiltButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(true);
        PlayerPrefs.SetInt("Control", 2);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void OnClickSoundon()
    {
        // SoundOf stays shown while sound is on and SoundOn while it is off, so the visible button
        // is the one that switches to the other state.
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("Sound", 0);
    }

    public void OnClickSoundof()
    {
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("Sound", 1);
    }
}
