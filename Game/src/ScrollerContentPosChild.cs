/*
 * Splits one drag gesture between this object's ScrollRect and anotherScrollRect. Each of the
 * three drag handlers applies the same test. While this content's world-space y is below
 * nMaxScrollHeight, the event goes to this rect and the other rect is disabled. Otherwise this
 * rect is disabled, the event goes to the other rect and dragging becomes true. Once dragging is
 * true, the handlers only re-enable the other rect and the viewport's raycasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 广告界面滑动问题
/// </summary>
public class ScrollerContentPosChild : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect anotherScrollRect;//另一个ScrollView
    public ScrollRect anotherPageScrollRect;//另一个ScrollView
    public UIImage viewport;
    private ScrollRect myScrollRect;
    private Vector2 pos = new Vector2();
    private Vector2 pos_content = new Vector2();
    private int curDragId = -100;
    /// <summary>
    /// The handlers set this on hand-off. While it is true they take only the first branch, which
    /// leaves it set.
    /// </summary>
    public bool dragging;
    private RectTransform tran;
    /// <summary>
    /// A threshold on this content's world-space y. For example, with a value of 10, y 4 keeps the
    /// drag here and y 12 hands it over.
    /// </summary>
    public float nMaxScrollHeight = 10.0f;
    // Start is called before the first frame update
    void Start()
    {
        myScrollRect = GetComponent<ScrollRect>();
        tran = GetComponent<RectTransform>();
    }
    /// <summary>
    /// Disables the other rect and the viewport's raycasts so that a drag starts in this rect.
    /// </summary>
    public void SetStartState()
    {
        if (anotherScrollRect != null)
        {
            //关闭
            anotherScrollRect.enabled = false;
        }
        viewport.raycastTarget = false;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        Debugger.LogError(myScrollRect.content.position.y);
        if(dragging)
        {
            viewport.raycastTarget = true;
            anotherScrollRect.enabled = true;
        }
        else
        {
            // When the other content's y is below 5, the viewport's raycasts are turned off.
            if(anotherScrollRect.content.position.y < 5)
            {
                viewport.raycastTarget = false;
                dragging = false;
            }
            if (myScrollRect.content.position.y < nMaxScrollHeight)
            {
                myScrollRect.enabled = true;
                if (anotherScrollRect != null)
                {
                    //关闭
                    anotherScrollRect.enabled = false;
                }
                myScrollRect.OnBeginDrag(eventData);
            }
            else
            {
                dragging = true;
                myScrollRect.enabled = false;
                if (anotherScrollRect != null)
                {
                    // The other rect receives OnBeginDrag before it is enabled.
                    anotherScrollRect.OnBeginDrag(eventData);
                    anotherScrollRect.enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Runs the test on every drag step, so a drag that begins here moves to the other rect once
    /// this content crosses nMaxScrollHeight.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (dragging)
        {
            viewport.raycastTarget = true;
            anotherScrollRect.enabled = true;
        }
        else
        {
            if (anotherScrollRect.content.position.y < 5)
            {
                viewport.raycastTarget = false;
                dragging = false;
            }
            float xDis = Mathf.Abs(eventData.position.x - pos.x);
            float yDis = Mathf.Abs(eventData.position.y - pos.y);
            if (myScrollRect.content.position.y < nMaxScrollHeight)
            {
                myScrollRect.enabled = true;
                if (anotherScrollRect != null)
                {
                    //关闭
                    anotherScrollRect.enabled = false;
                }
                myScrollRect.OnDrag(eventData);
            }
            else
            {
                dragging = true;
                myScrollRect.enabled = false;
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.OnDrag(eventData);
                    anotherScrollRect.enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// The drag ends on whichever rect the test picks at release.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (dragging)
        {
            viewport.raycastTarget = true;
            anotherScrollRect.enabled = true;
        }
        else
        {
            if (anotherScrollRect.content.position.y < 5)
            {
                viewport.raycastTarget = false;
                dragging = false;
            }
            if (myScrollRect.content.position.y < nMaxScrollHeight)
            {
                myScrollRect.enabled = true;
                if (anotherScrollRect != null)
                {
                    //关闭
                    anotherScrollRect.enabled = false;
                }
                myScrollRect.OnEndDrag(eventData);
            }
            else
            {
                dragging = true;
                myScrollRect.enabled = false;
                if (anotherScrollRect != null)
                {
                    anotherScrollRect.OnEndDrag(eventData);
                    anotherScrollRect.enabled = true;
                }
            }
        }

    }
}
