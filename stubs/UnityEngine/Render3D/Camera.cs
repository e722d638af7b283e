// Stand-in of the engine's Camera: holds its settings; no picture is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }
}
