// Stand-in of the engine's animator controller asset: a placeholder that an Animator holds.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
