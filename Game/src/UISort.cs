/*
 * Orders this object's Canvas and SortingGroup relative to its UI panel. Enabling asks ancestors
 * to re-sort, and the resulting SetSortGroup broadcast sets both to the parent order plus
 * baseOrder; for example, 10 plus 5 gives 15.
 */
using UnityEngine;
using UnityEngine.Rendering;
public class UISort : MonoBehaviour
{
    [SerializeField]
    public int baseOrder = 0;

    void OnEnable()
    {
        // Sent to this object and its ancestors; a UISystem among them answers through
        // ReUpdateSorting.
        this.transform.SendMessageUpwards("ReUpdateSorting", SendMessageOptions.DontRequireReceiver);
    }

    void SetSortGroup(int pOrder)
    {
        if (base.gameObject.GetComponent<Canvas>() != null)
            base.gameObject.GetComponent<Canvas>().sortingOrder = pOrder + baseOrder;

        if (base.gameObject.GetComponent<SortingGroup>() != null)
            base.gameObject.GetComponent<SortingGroup>().sortingOrder = pOrder + baseOrder;
    }
}
