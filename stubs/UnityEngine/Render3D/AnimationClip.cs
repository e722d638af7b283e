// Stand-in of the engine's AnimationClip asset: a named clip with a length; no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
