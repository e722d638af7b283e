// Stand-in of Unity's BaseRaycaster: the base of the components that find objects under a screen
// point, naming the camera its events use (nothing here asks for a raycast).

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }

        public override string ToString() => "Name: " + gameObject + "\neventCamera: " + eventCamera;
    }
}
