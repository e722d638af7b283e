// Stand-in of Unity's RaycastResult: one object that a raycaster found under a screen point.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject m_GameObject;

        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
        public int displayIndex;

        /// <summary>
        /// Read-only here, so always null; Unity lets it be set.
        /// </summary>
        public GameObject gameObject
        {
            get => m_GameObject;
        }

        public bool isValid => module != null && gameObject != null;

        public override string ToString()
        {
            if (!isValid)
                return "";
            return "Name: " + gameObject + "\nmodule: " + module + "\ndistance: " + distance + "\ndepth: " + depth;
        }
    }
}
