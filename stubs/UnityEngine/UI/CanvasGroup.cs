// Stand-in of Unity's CanvasGroup: holds the group's alpha (clamped to 0..1) and its interaction
// flags, which Selectable and the raycasters read.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float m_Alpha = 1f;

        public float alpha
        {
            get => m_Alpha;
            set => m_Alpha = Mathf.Clamp01(value);
        }

        public bool interactable { get; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;
    }
}
