/*
 * Shares each drag step between a UIUpdateableScrollingList and a header RectTransform by
 * attaching four callbacks to the list in Awake. Each callback takes the position py and the step
 * dy and returns a float. Begin and end drag are forwarded to a UIScrollView found two parents
 * above the header; OnDrag itself does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UpdateableScrollViewAlignController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private UIUpdateableScrollingList _scrollingList;

    public RectTransform alignRecttran;
    public Vector2 alignTopLeftPos;
    public Vector2 alignBottomRightPos;

    UIScrollView parentScrollView;
    void Awake()
    {
        _scrollingList = GetComponent<UIUpdateableScrollingList>();

        // AlignProcess moves the header and returns newDy, which is 0 when the header absorbed the
        // whole step.
        _scrollingList.AlignProcess += (py, dy) =>
        {
            float newDy = dy;
            //AlignController
            //当向上滑动的时候
            if (dy > 0)
            {
                if (py < 0)
                {
                    if (py + dy <= 0)
                    {
                        //不用处理
                        return newDy;
                    }
                    else
                    {
                        // Example: py -30 and dy 50 leave 20 for the header. If the header is at
                        // 90 with the top at 100, it moves to 100 and 10 is returned.
                        dy += py;
                    }
                }

                // When py is already at or above 0, the header handles the full upward step. When
                // the header is at its top, the original dy is returned.
                if (alignRecttran.anchoredPosition.y < alignTopLeftPos.y)
                {
                    if (alignRecttran.anchoredPosition.y + dy < alignTopLeftPos.y)
                    {
                        alignRecttran.anchoredPosition += new Vector2(0, dy);
                        newDy = 0;
                    }
                    else
                    {
                        dy -= (alignTopLeftPos.y - alignRecttran.anchoredPosition.y);
                        alignRecttran.anchoredPosition = new Vector2(alignRecttran.anchoredPosition.x, alignTopLeftPos.y);
                        newDy = dy;
                    }
                }
            }
            else if (dy < 0)//当向下滑动的时候
            {
                if (py > 0)
                {
                    if (py + dy >= 0)
                    {
                        //不用处理
                    }
                    else
                    {
                        // Example: py 40 and dy -70 leave -30. The header drops by 30, clamped at
                        // alignBottomRightPos.y, and -30 is returned.
                        dy += py;
                        newDy = dy;

                        if (alignRecttran.anchoredPosition.y + dy >= alignBottomRightPos.y)
                        {
                            alignRecttran.anchoredPosition += new Vector2(0, dy);
                        }
                        else
                        {
                            alignRecttran.anchoredPosition = new Vector2(alignRecttran.anchoredPosition.x, alignBottomRightPos.y);
                        }
                    }
                }
                else
                {
                    // With py at or below 0, the header takes the whole downward step and 0 is
                    // returned.
                    if (alignRecttran.anchoredPosition.y + dy >= alignBottomRightPos.y)
                    {
                        alignRecttran.anchoredPosition += new Vector2(0, dy);
                        newDy = 0;
                    }
                    else
                    {
                        alignRecttran.anchoredPosition += new Vector2(0, dy);
                        newDy = 0;
                    }
                }
            }
            return newDy;
        };
        _scrollingList.EdgeProcess += (py, dy) =>
        {
            // EdgeProcess damps the step to 40 percent while the header is past either limit; for
            // example, dy 10 becomes 4.
            if (alignRecttran.anchoredPosition.y < alignBottomRightPos.y)
            {
                dy *= 0.4f;
            }
            if (alignRecttran.anchoredPosition.y > alignTopLeftPos.y)
            {
                dy *= 0.4f;
            }
            return dy;
        };
        _scrollingList.ReleaseProcess += (py, dy) =>
        {
            return dy;
        };
        _scrollingList.OverrideAlignProcess += (py, dy) =>
        {
            // OverrideAlignProcess cancels a nonzero step when py is at or below 0 and the header
            // is at or above its lower limit.
            if (dy != 0 && py <= 0)
            {
                if (alignRecttran.anchoredPosition.y >= alignBottomRightPos.y)
                {
                    dy = 0;
                }
            }
            return dy;
        };
    }

    private void Start()
    {
        // Needs alignRecttran to have a grandparent carrying a UIScrollView; OnBeginDrag and
        // OnEndDrag use the result.
        parentScrollView = alignRecttran.parent.parent.GetComponent<UIScrollView>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        parentScrollView.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        parentScrollView.OnEndDrag(eventData);
    }
}
