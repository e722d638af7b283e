/*
 * Sits on an item inside a paged horizontal list and decides, once per drag, whether the gesture
 * stays with the item or goes to the outer list. Mostly horizontal movement restores the item's
 * content, disables its ScrollRect and forwards events to fScrollRect. On release, the outer
 * PageMgr either gets a page step or is marked dirty so it snaps.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class PageChild : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector2 pos = new Vector2();
    Vector2 pos_content = new Vector2();
    bool isReset = false;
    float dlytm = 0;
    /// <summary>
    /// -100 means no active pointer; events from any other pointerId are ignored until OnEndDrag
    /// writes it back.
    /// </summary>
    int curDragId = -100;

    public ScrollRect fScrollRect;
    public int mIndex;

    ScrollRect curScrollRect;
    ScrollRect myScrollRect;

    public bool needAdjust = true;

    private float safeDis = 30.0f;

    //是否正在拖拽中
    private bool dragging = false;
    void Start()
    {
        myScrollRect = GetComponent<ScrollRect>();
        this.tran = GetComponent<RectTransform>();
        // A UIUpdateableScrollingList on the same object switches off the AdjustTransform
        // correction.
        if (needAdjust && GetComponent<UIUpdateableScrollingList>() != null)
        {
            needAdjust = false;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AdjustTransform();

        // A second pointer starting a drag while one is active is ignored, so pos and curDragId
        // keep the first touch.
        if (dragging) return;

        pos.x = eventData.position.x;
        pos.y = eventData.position.y;
        if (myScrollRect != null) pos_content = myScrollRect.content.position;
        isReset = false;
        curDragId = eventData.pointerId;
        dragging = true;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerId != curDragId) return;

        float sh = Mathf.Abs(eventData.position.x - pos.x);
        float sv = Mathf.Abs(eventData.position.y - pos.y);
        // Decided on the first event that moved. A tie or vertical motion leaves curScrollRect
        // null, so only the item's own list scrolls for the rest of the drag.
        if (!isReset && (sh > 0 || sv > 0))
        {
            isReset = true;

            if (sh > sv)
            {
                if (myScrollRect != null) myScrollRect.content.position = pos_content;
                curScrollRect = fScrollRect;
                curScrollRect.OnBeginDrag(eventData);
                dlytm = Time.time;
                if (myScrollRect != null) myScrollRect.enabled = false;
            }
            else
            {
            }

        }

        

        if (curScrollRect != null)
        {
            curScrollRect.OnDrag(eventData);
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerId != curDragId) return;
        curDragId = -100;
        dragging = false;

        if (curScrollRect != null)
        {
            curScrollRect.OnEndDrag(eventData);

            // The 0.3 s counts from the hand-off in OnDrag, not from the press. Example: a release
            // 50 px left of the press within that time asks for page mIndex + 1.
            if (Time.time - dlytm < 0.3f)
            {
                //快速滑动，移动单层
                int add = -1;
                if (eventData.position.x < pos.x - safeDis)
                {
                    add = 1;
                    curScrollRect.transform.GetComponent<PageMgr>().Page2Index(mIndex + add);
                }
                else if (eventData.position.x > pos.x + safeDis)
                {
                    add = -1;
                    curScrollRect.transform.GetComponent<PageMgr>().Page2Index(mIndex + add);
                }
                else curScrollRect.transform.GetComponent<PageMgr>().isDirty = true;
            }
            else
            {
                curScrollRect.transform.GetComponent<PageMgr>().isDirty = true;
            }
        }

        if (myScrollRect != null) myScrollRect.enabled = true;
        isReset = false;
        curScrollRect = null;

        AdjustTransform();
    }


    private RectTransform tran;

    /// <summary>
    /// Forces the item's anchored x to 0, and the content's anchored x too when the item does not
    /// scroll horizontally; runs at both ends of a drag.
    /// </summary>
    public void AdjustTransform()
    {
        if (!needAdjust) return;
        if (this.tran.anchoredPosition.x != 0)
        {
            this.tran.anchoredPosition = new Vector2(0, this.tran.anchoredPosition.y);
        }
        if (!this.myScrollRect.horizontal)
        {
            if (this.myScrollRect.content.anchoredPosition.x != 0)
            {
                this.myScrollRect.content.anchoredPosition = new Vector2(0, this.myScrollRect.content.anchoredPosition.y);
            }
        }
    }
}
