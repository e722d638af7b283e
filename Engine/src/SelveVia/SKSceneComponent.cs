/*
 * Base for scene components, with empty enter and leave hooks for subclasses to override.
 */
namespace SelveVia
{
    public class SKSceneComponent : SKBaseComponent
    {
        internal virtual void OnEnter()
        {

        }

        internal virtual void OnLeave()
        {

        }

    }
}
