using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The UI scroll view the lists sit in: a ScrollRect that, while dragEventOn is set, also reports
/// the start and end of a drag (with the pointer's move) to the lists that listen; a drag let go
/// with the content pulled past its ends is sent to its UIMod (Hotfix.UIScrollView.ScrollEvent).
/// </summary>
public class UIScrollView : ScrollRect
{
    /// <summary>The events sent under ScrollEvent, as the control id.</summary>
    public enum UIScrollViewEvent
    {
        OverScrollSetContentMove = 1,
    }

    /// <summary>True while the content is dragged or still moving.</summary>
    public bool isMoving => m_IsDragging || velocity != Vector2.zero;

    bool m_IsDragging;

    /// <summary>Puts the content at pos and stops it there.</summary>
    public void SetContentPos(Vector2 pos)
    {
        StopMovement();
        if (content != null) content.anchoredPosition = pos;
    }

    public int controlID = 0;
    public UIMod uiMod;
    public bool dragEventOn = false;

    public class DragEvent : UnityEvent<Vector2> { }

    public DragEvent OnDragBegin = new DragEvent();
    public DragEvent OnDragEnd = new DragEvent();

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        m_IsDragging = true;
        if (dragEventOn) OnDragBegin.Invoke(eventData.delta);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        m_IsDragging = false;
        if (dragEventOn) OnDragEnd.Invoke(eventData.delta);
        Vector2 pos = normalizedPosition;
        if (pos.y > 1 || pos.y < 0 || pos.x > 1 || pos.x < 0)
            uiMod?.OnEvent(Hotfix.UIScrollView.ScrollEvent, (int)UIScrollViewEvent.OverScrollSetContentMove, pos);
    }
}

namespace Hotfix
{
    /// <summary>The event number a UIScrollView sends its UIMod (beside the widgets' own).</summary>
    public static class UIScrollView
    {
        public const int ScrollEvent = 62;
    }
}
