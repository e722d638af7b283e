using UnityEngine;

namespace SelveVia.Utils
{
    /// <summary>
    /// Layer and bind-point helpers for entity objects.
    /// </summary>
    public static class GameObjectUtils
    {
        /// <summary>
        /// Sets the layer on go, and with recursive on every descendant, inactive ones too.
        /// </summary>
        public static void SetLayer(this GameObject go, int layer, bool recursive)
        {
            if (go == null)
                return;
            go.layer = layer;
            if (!recursive)
                return;
            foreach (Transform child in go.transform)
            {
                SetLayer(child.gameObject, layer, true);
            }
        }

        /// <summary>
        /// The first transform named name under go (go itself included), searched depth first
        /// through inactive children too; null when there is none.
        /// </summary>
        public static Transform GetBindPoint(GameObject go, string name)
        {
            if (go == null || string.IsNullOrEmpty(name))
                return null;
            return Find(go.transform, name);
        }

        private static Transform Find(Transform trans, string name)
        {
            if (trans.name == name)
                return trans;
            foreach (Transform child in trans)
            {
                var found = Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
