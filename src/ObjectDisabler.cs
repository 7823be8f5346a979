using UnityEngine;

/// <summary>
/// Hides this object when water particles hit it, so the shower clears what it reaches.
/// </summary>
public class ObjectDisabler : MonoBehaviour
{
    public static bool DropWaterStart = false;
    // Start is called before the first frame update
    void Start()
    {
        // Reset on start, since the static flag would otherwise carry over from an earlier scene.
        DropWaterStart = false;
    }

    private void OnParticleCollision(GameObject other)
    {
        // Particle hits are ignored until DropWaterStart is set.
        if (DropWaterStart == true)
        {
            gameObject.SetActive(false);
        }
    }
}
