// Stand-in of Unity's UIBehaviour: the MonoBehaviour base of the UI components, with the
// lifecycle methods as overridable members (the engine stand-in calls them by reflection).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }

        protected virtual void OnEnable() { }

        protected virtual void Start() { }

        protected virtual void OnDisable() { }

        protected virtual void OnDestroy() { }

        public virtual bool IsActive() => isActiveAndEnabled;

        protected virtual void OnValidate() { }

        protected virtual void Reset() { }

        protected virtual void OnRectTransformDimensionsChange() { }

        protected virtual void OnBeforeTransformParentChanged() { }

        protected virtual void OnTransformParentChanged() { }

        protected virtual void OnDidApplyAnimationProperties() { }

        protected virtual void OnCanvasGroupChanged() { }

        protected virtual void OnCanvasHierarchyChanged() { }

        // The engine stand-in's Object turns false once destroyed.
        public bool IsDestroyed() => this == null;
    }
}
