// Stands in for the camera's image effects: Post Processing Stack v1 (UnityEngine.PostProcessing),
// the Kino glitch effects and GlitchEffect. Nothing is drawn: each holds its values, and the engine
// stand-in's screen print shows the ones that are on.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile
    {
        public BloomModel bloom = new BloomModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();
        public GrainModel grain = new GrainModel();
        public VignetteModel vignette = new VignetteModel();
    }

    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class BloomModel : PostProcessingModel
    {
        public struct BloomSettings { public float intensity; }
        public struct Settings { public BloomSettings bloom; }
        public Settings settings;
    }

    public class ColorGradingModel : PostProcessingModel
    {
        public struct BasicSettings { public float hueShift, temperature, tint; }
        public struct Settings { public BasicSettings basic; }
        public Settings settings;
    }

    public class GrainModel : PostProcessingModel { }

    public class VignetteModel : PostProcessingModel
    {
        public struct Settings { public float intensity; }
        public Settings settings;
    }
}

namespace Kino
{
    public class AnalogGlitch : UnityEngine.MonoBehaviour
    {
        public float scanLineJitter, colorDrift;
    }

    public class DigitalGlitch : UnityEngine.MonoBehaviour
    {
        public float intensity;
    }
}

public class GlitchEffect : UnityEngine.MonoBehaviour
{
    public float intensity, colorIntensity;
}
