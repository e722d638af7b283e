// Stand-in of the engine's Light: it can be switched on and off; nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
