/*
 * Splits each vertical drag step between a ScrollRect's content and a separate header
 * RectTransform (alignRecttran). OnBeginDrag saves the axis flags, and the first movement in
 * OnDrag locks the drag to one axis, as in the outer-scroll forwarding scheme. OnEndDrag restores
 * the flags. An upward drag first scrolls the content up to y 0 and then raises the header up to
 * alignTopLeftPos.y; any amount left over goes back to the scroll. A downward drag first scrolls
 * the content down to 0 and then lowers the header, stopping at alignBottomRightPos.y.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollViewAlignController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private ScrollRect mScrollRect;
    Vector2 _originalPosition;
    Vector2 pos;
    bool isReset = false;
    bool draging = false;
    bool recordHorzontal = false;
    bool recordVertical = false;

    /// <summary>
    /// Only the y components of the two align positions are read: the header's upper limit and
    /// lower limit.
    /// </summary>
    public Vector2 alignTopLeftPos;
    public Vector2 alignBottomRightPos;
    public bool autoAlignToEdge = false;
    public RectTransform alignRecttran;

    void Awake()
    {
        mScrollRect = GetComponent<ScrollRect>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        recordHorzontal = mScrollRect.horizontal;
        recordVertical = mScrollRect.vertical;

        pos.x = eventData.position.x;
        pos.y = eventData.position.y;

        isReset = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        float dx = Mathf.Abs(eventData.position.x - pos.x);
        float dy = Mathf.Abs(eventData.position.y - pos.y);

        if (!isReset)
        {
            if (dx > 0 || dy > 0)
            {
                isReset = true;
                if (dx > dy && recordHorzontal)
                {
                    draging = true;
                }
                else if (dy > dx && recordVertical)
                {
                    draging = true;
                }
                else
                {
                    draging = false;
                    mScrollRect.horizontal = false;
                    mScrollRect.vertical = false;
                }
            }
        }

        // Only vertical dragging is routed further; when the lock falls on the horizontal axis
        // nothing below runs.
        if (draging)
        {
            if (recordVertical)//垂直拉动
            {
                // reciveData is the same PointerEventData object as eventData, so each delta
                // assignment below rewrites the incoming event's delta.
                PointerEventData reciveData = eventData;
                //向上滑动dy>0,向下滑动dy<0;
                float dy_new = eventData.delta.y;
                if (dy_new > 0)
                {
                    if (mScrollRect.content.anchoredPosition.y < 0)//内容的y坐标会从0，滑到编辑器设置的负数，正数是不行的
                    {
                        if (mScrollRect.content.anchoredPosition.y + dy_new <= 0)
                        {
                            mScrollRect.vertical = true;
                            reciveData.delta = new Vector2(0, dy_new);
                            mScrollRect.OnDrag(reciveData);
                        }
                        else
                        {
                            mScrollRect.vertical = true;
                            // The remainder for the header is computed from the content position
                            // read before OnDrag brings the content to 0.
                            dy_new += mScrollRect.content.anchoredPosition.y;
                            // Example: content y -30 and a step of 50 send 30 to the scroll
                            // (content reaches 0) and leave 20 for the header.
                            reciveData.delta = new Vector2(0, -mScrollRect.content.anchoredPosition.y);
                            mScrollRect.OnDrag(reciveData);

                            //AlignController
                            if (alignRecttran.anchoredPosition.y < alignTopLeftPos.y)
                            {
                                // If the header still has room below its upper limit, it takes the
                                // whole remainder. Turning vertical off stops the scroll view from
                                // moving the content vertically meanwhile.
                                if (alignRecttran.anchoredPosition.y + dy_new < alignTopLeftPos.y)
                                {
                                    mScrollRect.vertical = false;
                                    alignRecttran.anchoredPosition += new Vector2(0, dy_new);
                                }
                                else
                                {
                                    // Example: header y 90, upper limit 100, remainder 20. The
                                    // header moves 10 up to the limit and the scroll receives the
                                    // other 10.
                                    dy_new -= (alignTopLeftPos.y - alignRecttran.anchoredPosition.y);
                                    alignRecttran.anchoredPosition = new Vector2(alignRecttran.anchoredPosition.x, alignTopLeftPos.y);
                                    mScrollRect.vertical = true;
                                    reciveData.delta = new Vector2(0, dy_new);
                                    mScrollRect.OnDrag(reciveData);
                                }
                            }
                            else
                            {
                                // With the header already at its upper limit, the scroll gets the
                                // event as it stands.
                                mScrollRect.vertical = true;
                                mScrollRect.OnDrag(eventData);
                            }
                        }
                    }
                    else//表示第一个已经在顶部了
                    {
                        //AlignController
                        if (alignRecttran.anchoredPosition.y < alignTopLeftPos.y)
                        {
                            if (alignRecttran.anchoredPosition.y + dy_new < alignTopLeftPos.y)
                            {
                                mScrollRect.vertical = false;
                                alignRecttran.anchoredPosition += new Vector2(0, dy_new);
                            }
                            else
                            {
                                dy_new -= (alignTopLeftPos.y - alignRecttran.anchoredPosition.y);
                                alignRecttran.anchoredPosition = new Vector2(alignRecttran.anchoredPosition.x, alignTopLeftPos.y);
                                mScrollRect.vertical = true;
                                reciveData.delta = new Vector2(0, dy_new);
                                mScrollRect.OnDrag(reciveData);
                            }
                        }
                        else
                        {
                            mScrollRect.vertical = true;
                            mScrollRect.OnDrag(eventData);
                        }
                    }
                }
                else if (dy_new < 0)//向下滑动
                {
                    // Positive content y means the content can still scroll down toward 0 before
                    // the header moves.
                    if (mScrollRect.content.anchoredPosition.y > 0)
                    {
                        if (mScrollRect.content.anchoredPosition.y + dy_new >= 0)
                        {
                            mScrollRect.vertical = true;
                            mScrollRect.OnDrag(eventData);
                        }
                        else
                        {
                            // Example: content y 40 and a step of -70 send -40 to the scroll and
                            // leave -30 for the header.
                            dy_new += mScrollRect.content.anchoredPosition.y;
                            reciveData.delta = new Vector2(0, -mScrollRect.content.anchoredPosition.y);
                            mScrollRect.OnDrag(reciveData);
                            // The header moves down by the remainder but never below
                            // alignBottomRightPos.y; a larger step clamps it there.
                            if (alignRecttran.anchoredPosition.y + dy_new >= alignBottomRightPos.y)
                            {
                                alignRecttran.anchoredPosition += new Vector2(0, dy_new);
                            }
                            else
                            {
                                alignRecttran.anchoredPosition = new Vector2(alignRecttran.anchoredPosition.x, alignBottomRightPos.y);
                            }
                        }
                    }
                    else
                    {
                        if (alignRecttran.anchoredPosition.y + dy_new >= alignBottomRightPos.y)
                        {
                            alignRecttran.anchoredPosition += new Vector2(0, dy_new);
                        }
                        else
                        {
                            // This delta lands the header exactly on its lower limit.
                            dy_new = alignBottomRightPos.y - alignRecttran.anchoredPosition.y;
                            alignRecttran.anchoredPosition += new Vector2(0, dy_new);
                        }
                    }
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Restores the flags saved at begin, undoing any axis disabling from OnDrag.
        mScrollRect.horizontal = recordHorzontal;
        mScrollRect.vertical = recordVertical;
    }
}
