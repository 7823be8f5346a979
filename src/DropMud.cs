using UnityEngine;

/// <summary>
/// Shows the mud once a drop button has set MudIsDroped.
/// </summary>
public class DropMud : MonoBehaviour
{
    public GameObject Mud;
    public static bool MudIsDroped = false;
    // Start is called before the first frame update
    void Start()
    {
        // Reset on start, since the static flag would otherwise carry over from an earlier scene.
        MudIsDroped = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (MudIsDroped == true)
        {
            Mud.SetActive(true);
        }
    }
}
