// Stand-in of the Unity engine: the legacy animation component (not a renderer: it only exists).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
    }
}
