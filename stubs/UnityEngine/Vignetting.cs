// Stand-in for the Vignetting camera image effect, a renderer effect that Boost drives: it only
// holds its three settings.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
    public float chromaticAberrationIntensity;
    public float blurVignette;
    public float vignetteIntensity;
}
