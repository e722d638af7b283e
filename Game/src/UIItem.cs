/*
 * Only holds a list of related GameObjects set in the inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class UIItem : MonoBehaviour
{
    public GameObject[] relatedGameObject;
}
