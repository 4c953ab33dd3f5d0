// Stand-in for the Post Processing package: a layer that is on or off, and a profile of settings
// such as the lens distortion.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessLayer : MonoBehaviour { }

    public class PostProcessProfile : Object
    {
        public List<PostProcessEffectSettings> settings = new();
        public T GetSetting<T>() where T : PostProcessEffectSettings => settings.OfType<T>().FirstOrDefault();
    }

    public class PostProcessEffectSettings { }

    public class LensDistortion : PostProcessEffectSettings
    {
        public FloatParameter intensity = new();
    }

    public class FloatParameter
    {
        public bool overrideState;
        public float value;
    }
}
