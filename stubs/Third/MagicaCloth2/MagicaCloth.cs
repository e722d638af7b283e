// Stand-in of Magica Cloth 2's cloth component: it holds its serialized settings, the collider
// list among them; no cloth is simulated.
using System.Collections.Generic;
using UnityEngine;

namespace MagicaCloth2
{
    public class MagicaCloth : MonoBehaviour
    {
        public ClothSerializeData SerializeData = new ClothSerializeData();
    }

    [System.Serializable]
    public class ClothSerializeData
    {
        public ColliderCollisionConstraint.SerializeData colliderCollisionConstraint = new ColliderCollisionConstraint.SerializeData();
    }

    public class ColliderCollisionConstraint
    {
        [System.Serializable]
        public class SerializeData
        {
            public List<ColliderComponent> colliderList = new List<ColliderComponent>();
        }
    }
}
