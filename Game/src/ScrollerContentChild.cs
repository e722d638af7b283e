/*
 * Shares drags between this object's ScrollRect and anotherScrollRect, and each of the three drag
 * callbacks applies the same rule. When the content's world y is below nMaxScrollHeight, or a
 * hand-off already happened, the other list is enabled and viewport stops taking raycasts.
 * Otherwise this list is enabled and the other disabled. Each hand-off also clears the dragging
 * flag on the other object's ScrollerContentPosChild.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollerContentChild : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    ScrollRect myScrollRect;
    /// <summary>
    /// Must carry a ScrollerContentPosChild, since every hand-off writes its dragging field.
    /// </summary>
    public ScrollRect anotherScrollRect;
    /// <summary>
    /// Its raycast target is switched off while the other list holds the drag, so this viewport no
    /// longer blocks pointer hits.
    /// </summary>
    public UIImage viewport;

    private Vector2 pos = new Vector2();
    Vector2 pos_content = new Vector2();

    int curDragId = -100;

    //是否正在拖拽中
    private bool dragging = false;

    RectTransform tran;

    /// <summary>
    /// Compared with content.position.y, a world position, not the anchored one. With the default
    /// 10, content at y 4 hands off and content at y 12 stays here.
    /// </summary>
    public float nMaxScrollHeight = 10f;
    // Start is called before the first frame update
    void Start()
    {
        myScrollRect = GetComponent<ScrollRect>();
        tran = GetComponent<RectTransform>();
    }

    /// <summary>
    /// 设置当前轮播组件状态为初始状态
    /// </summary>
    public void SetStartState(){
        // Restores raycasts on viewport and disables the other list, but leaves myScrollRect's
        // enabled state as it is.
        dragging = false;
        viewport.raycastTarget = true;
        if (anotherScrollRect != null)
        {
            anotherScrollRect.enabled = false;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
       // dragging is set only below the threshold and cleared only by SetStartState, so after one
       // hand-off every later event keeps the other list active.
       if (dragging && anotherScrollRect != null)
        {
            anotherScrollRect.enabled = true;
            viewport.raycastTarget = false;
            anotherScrollRect.GetComponent<ScrollerContentPosChild>().dragging = false;
        }
        else{
            // The other list receives OnBeginDrag only at the moment of hand-off; this class never
            // forwards OnDrag or OnEndDrag to it.
            if(myScrollRect.content.position.y < nMaxScrollHeight){
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.enabled = true;
                    anotherScrollRect.OnBeginDrag(eventData);
                    viewport.raycastTarget = false;
                    anotherScrollRect.GetComponent<ScrollerContentPosChild>().dragging = false;
                }
                dragging = true;
            }
            else
            {
                viewport.raycastTarget = true;
                myScrollRect.enabled = true;
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.enabled = false;
                }
            }
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
         if (dragging && anotherScrollRect != null)
        {
            anotherScrollRect.enabled = true;
            viewport.raycastTarget = false;
            anotherScrollRect.GetComponent<ScrollerContentPosChild>().dragging = false;
        }
        else{
            if(myScrollRect.content.position.y < nMaxScrollHeight){
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.enabled = true;
                    // Reaching this from OnDrag also sends OnBeginDrag to the other list, so a
                    // hand-off can start mid-gesture, and from OnEndDrag even at release.
                    anotherScrollRect.OnBeginDrag(eventData);
                    viewport.raycastTarget = false;
                    anotherScrollRect.GetComponent<ScrollerContentPosChild>().dragging = false;
                }
                dragging = true;
            }
            else
            {
                myScrollRect.enabled = true;
                viewport.raycastTarget = true;
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.enabled = false;
                }
            }
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
         if (dragging && anotherScrollRect != null)
        {
            anotherScrollRect.enabled = true;
            viewport.raycastTarget = false;
            anotherScrollRect.GetComponent<ScrollerContentPosChild>().dragging = false;
        }
        else{
            if(myScrollRect.content.position.y < nMaxScrollHeight){
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.enabled = true;
                    anotherScrollRect.OnBeginDrag(eventData);
                    viewport.raycastTarget = false;
                    anotherScrollRect.GetComponent<ScrollerContentPosChild>().dragging = false;
                }
                dragging = true;
            }
            else
            {
                myScrollRect.enabled = true;
                viewport.raycastTarget = true;
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.enabled = false;
                }
            }
        }
    }
}
