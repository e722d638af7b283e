// Stand-in of Unity's input modules: there is no touch or mouse input on the console host, so a
// module processes nothing and no pointer is ever over an object; the program's own code can still
// send events through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();

        public abstract void Process();

        protected override void OnEnable()
        {
            base.OnEnable();
            eventSystem?.UpdateModules();
        }

        protected override void OnDisable()
        {
            eventSystem?.UpdateModules();
            base.OnDisable();
        }
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;
        public const int kMouseRightId = -2;
        public const int kMouseMiddleId = -3;
        public const int kFakeTouchesId = -4;
    }

    public class StandaloneInputModule : PointerInputModule
    {
        public override void Process() { }
    }
}
