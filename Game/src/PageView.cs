using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A horizontal ScrollRect of equal pages that settles on the nearest page when a drag ends.
/// ChildScrollView hands it the drags that go sideways.
/// </summary>
public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public ScrollRect scrollRect;
    public int pageCount = 1;
    public int currentIndex { get; private set; }

    private void Awake()
    {
        if (scrollRect == null) scrollRect = GetComponent<ScrollRect>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (scrollRect == null || pageCount < 2) return;
        float step = 1f / (pageCount - 1);
        currentIndex = Mathf.Clamp(Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition / step), 0, pageCount - 1);
        scrollRect.StopMovement();
        scrollRect.horizontalNormalizedPosition = currentIndex * step;
    }
}
