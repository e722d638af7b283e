// Stand-in of the engine's AnimationClip asset: a named clip; no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
