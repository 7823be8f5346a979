using UnityEngine;

/// <summary>
/// Shows the logs once a drop-logs button has set LogsDrop.
/// </summary>
public class LogShower : MonoBehaviour
{
    public GameObject Logs;
    public static bool LogsDrop = false;
    // Start is called before the first frame update
    void Start()
    {
        // Reset on start, since the static flag would otherwise carry over from an earlier scene.
        LogsDrop = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (LogsDrop == true)
        {
            Logs.SetActive(true);
        }
    }
}
