// Stand-in of the Unity engine: the legacy animation component (not a renderer). It plays no
// clips: Play marks it playing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;

        public bool Play(string animation) => isPlaying = true;

        public void Stop(string name) => isPlaying = false;
    }
}
