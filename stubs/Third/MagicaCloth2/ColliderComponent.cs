// Stand-in of Magica Cloth 2's collider component: a marker that cloth collider lists point at.
using UnityEngine;

namespace MagicaCloth2
{
    public class ColliderComponent : MonoBehaviour
    {
    }
}
