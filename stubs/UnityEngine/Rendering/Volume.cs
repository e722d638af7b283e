// Stand-in of the render pipeline's post-processing volume: a volume holds its profile, the profile
// its effect components, and each effect its parameters (a value and whether it overrides).
// Nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour
    {
        public VolumeProfile profile;
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        /// <summary>The profile's first component of type T, if it holds one.</summary>
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (VolumeComponent c in components)
            {
                if (c is T found)
                {
                    component = found;
                    return true;
                }
            }
            component = null;
            return false;
        }
    }

    public class VolumeComponent : ScriptableObject { }

    public class VolumeParameter<T>
    {
        public bool overrideState;
        public virtual T value { get; set; }

        public VolumeParameter(T value, bool overrideState = false)
        {
            this.value = value;
            this.overrideState = overrideState;
        }

        /// <summary>Sets the value and marks it as overriding.</summary>
        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }
    }

    /// <summary>A float parameter kept at or above a minimum.</summary>
    public class MinFloatParameter : VolumeParameter<float>
    {
        public float min;
        float m_Value;

        public MinFloatParameter(float value, float min, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.value = value;
        }

        public override float value { get => m_Value; set => m_Value = Mathf.Max(value, min); }
    }

    /// <summary>A float parameter kept between a minimum and a maximum.</summary>
    public class ClampedFloatParameter : VolumeParameter<float>
    {
        public float min;
        public float max;
        float m_Value;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
            this.value = value;
        }

        public override float value { get => m_Value; set => m_Value = Mathf.Clamp(value, min, max); }
    }
}
