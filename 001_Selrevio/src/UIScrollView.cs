using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The UI scroll view the lists sit in: a ScrollRect that, while dragEventOn is set, also reports
/// the start and end of a drag (with the pointer's move) to the lists that listen.
/// </summary>
public class UIScrollView : ScrollRect
{
    public int controlID = 0;
    public UIMod uiMod;
    public bool dragEventOn = false;

    /// <summary>Scrolls by placing the content at the position.</summary>
    public void SetContentPos(Vector2 pos)
    {
        content.anchoredPosition = pos;
    }

    public class DragEvent : UnityEvent<Vector2> { }

    public DragEvent OnDragBegin = new DragEvent();
    public DragEvent OnDragEnd = new DragEvent();

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if (dragEventOn) OnDragBegin.Invoke(eventData.delta);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (dragEventOn) OnDragEnd.Invoke(eventData.delta);
    }
}
