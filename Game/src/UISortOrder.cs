/*
 * In Start, gives this object its own overriding Canvas at baseOrder, adding the Canvas when
 * absent. It also adds a GraphicRaycaster so its graphics still receive clicks.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISortOrder : MonoBehaviour
{
    [SerializeField]
    public int baseOrder = 100;

    void Start()
    {
        Canvas cv = base.gameObject.GetComponent<Canvas>();
        if (cv == null)
        {
            cv = base.gameObject.AddComponent<Canvas>();
        }
        cv.overrideSorting = true;
        cv.sortingOrder = baseOrder;
        base.gameObject.AddComponent<GraphicRaycaster>();
    }
}
