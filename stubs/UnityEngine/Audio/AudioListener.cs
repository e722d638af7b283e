// Stand-in of the engine's AudioListener: where sound would be heard; there is no sound device.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
