using UnityEngine;

/// <summary>
/// Swaps this object's material when water particles hit it.
/// </summary>
public class ChangeMaterial : MonoBehaviour
{
    public Material target;
    public static bool DropWaterStart = false;
    // Start is called before the first frame update
    void Start()
    {
        // Reset on start, since the static flag would otherwise carry over from an earlier scene.
        DropWaterStart = false;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnParticleCollision(GameObject other)
    {
        // Particle hits are ignored until DropWaterStart is set.
        if (DropWaterStart == true)
        {
            gameObject.GetComponent<Renderer>().material = target;
        }
    }
}
