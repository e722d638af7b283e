/*
 * Lets a large image be panned and zoomed inside its parent viewport by touch or mouse, and turns
 * taps into coordinates in a fixed max-size space. Each Update collects the pointers that began
 * inside the visible area. It compares their centre and spread with the saved baseline: spread
 * scales sizeDelta, centre movement pans anchoredPosition, and releases choose between fling,
 * pinch end and tap. GetReportPos, GetRealPos and CalPointInRect convert between local and report
 * coordinates, which ShowClickEffect uses to place pooled effects. SetMaxSize needs non-zero
 * values before input arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HuntGamePanel : MonoBehaviour
{
    private RectTransform rectTransform;
    /// <summary>
    /// _max values come from SetMaxSize and _min values are the parent size read in Start.
    /// sizeDelta is clamped between them, and report coordinates span the max size.
    /// </summary>
    private int _maxWidth = 0;
    private int _maxHeight = 0;
    private int _minWidth = 0;
    private int _minHeight = 0;
    /// <summary>
    /// Finger ids of pointers that began inside the visible image, with 0 used for the mouse. Only
    /// these pointers add positions to pointerPosList.
    /// </summary>
    public List<int> pointers = new List<int>();
    public bool draging = false;
    public bool pitching = false;
    /// <summary>
    /// Screen positions collected during this frame. They are cleared at the end of every Update
    /// that reaches the gesture step.
    /// </summary>
    public List<Vector2> pointerPosList = new List<Vector2>();
    public System.Action<int, int> onImageClick;
    /// <summary>
    /// x and y hold the previous frame's pointer centre, and z holds the spread at the last change
    /// in the pointer set. z is not updated while pointers move, so the pinch ratio is measured
    /// from the gesture start.
    /// </summary>
    public Vector3 lastPointerState;
    /// <summary>
    /// Centre at the last change in the pointer set; a drag starts once the centre moves more than
    /// 5 units from it.
    /// </summary>
    private Vector2 pitchCenterPos;
    /// <summary>
    /// sizeDelta at that same moment, which the pinch ratio multiplies.
    /// </summary>
    private Vector2 pressSize;
    private int lastPointerCount = 0;
    /// <summary>
    /// Trimmed to one entry, so it holds only the latest frame's pan offset, which is used as the
    /// fling velocity.
    /// </summary>
    private Queue<Vector2> speedList = new Queue<Vector2>();
    private int recordFrameCount = 0;
    private Vector2 flySpeed;
    public GameObject ClickEffectPrefab;
    /// <summary>
    /// Pool of spawned click effects; any inactive entry is free for reuse.
    /// </summary>
    List<HuntClickEffect> ClickStore=new List<HuntClickEffect>();
    private Camera uiCamera;

    void Start()
    {
        // The minimum size is the parent viewport, so zooming out never leaves part of the
        // viewport uncovered by the image.
        rectTransform = GetComponent<RectTransform>();
        Transform parentRect = rectTransform.parent;
        _minWidth = (int)parentRect.rectTransform().rect.width;
        _minHeight = (int)parentRect.rectTransform().rect.height;
        // The camera used by every screen-to-local conversion below.
        uiCamera=UIRoot.instance.GetUICamera();
    }

    /// <summary>
    /// Sets the image's full size in report coordinates and the upper zoom bound. CalPointInRect
    /// and GetRealPos divide by these values.
    /// </summary>
    public void SetMaxSize(int maxWidth, int maxHeight)
    {
        _maxWidth = maxWidth;
        _maxHeight = maxHeight;
    }

    void Update()
    {
        // Number keys 0 and 1 step the zoom through ClickNarrow and ClickEnlarge.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            ClickNarrow();
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ClickEnlarge();
        }
        bool addPoint = false;
        bool removePoint = false;
        // Touch takes priority; the mouse path runs only in frames with no touches.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        Vector2 localPos;
                        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform,
                                touch.position, uiCamera,
                                out localPos))
                        {
                            // A touch joins the gesture only if its mapped point lies inside the
                            // viewport. StopAllCoroutines halts a running ApplyFly, so a new press
                            // catches a fling.
                            Vector2Int reportPos = GetReportPos(localPos);
                            if (CalPointInRect(reportPos))
                            {
                                pointers.Add(touch.fingerId);
                                pointerPosList.Add(touch.position);
                                addPoint = true;
                                StopAllCoroutines();
                            }
                        }

                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        if (pointers.Contains(touch.fingerId))
                        {
                            removePoint = true;
                            pointers.Remove(touch.fingerId);
                            pointerPosList.Remove(touch.position);
                            // How a release is handled depends on the gesture. A drag that ends
                            // with no fingers left may start a fling. A pinch ends once no fingers
                            // are left. Any other release counts as a tap.
                            if (draging)
                            {
                                // A fling starts only when the last finger lifts and the last
                                // frame's offset exceeds 1 unit; a smaller leftover speed is
                                // dropped.
                                if (pointers.Count == 0)
                                {
                                    draging = false;
                                    flySpeed = GetAvarageSpeed();
                                    if (flySpeed.magnitude > 1f)
                                    {
                                        StartCoroutine(ApplyFly());
                                    }
                                    else
                                    {
                                        flySpeed = Vector2.zero;
                                    }
                                }
                            }
                            else if (pitching)
                            {
                                if (pointers.Count == 0)
                                {
                                    pitching = false;
                                }
                            }
                            else
                            {
                                Vector2 localPosNow;
                                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform,
                                        touch.position, uiCamera,
                                        out localPosNow))
                                {
                                    // The point is converted again at release, so the click
                                    // reports where the finger lifted, not where it went down.
                                    Vector2Int reportPos = GetReportPos(localPosNow);
                                     if (CalPointInRect(reportPos))
                                    {
                                        onImageClick?.Invoke(reportPos.x, reportPos.y);
                                    }
                                }

                                // Continuing after a tap handles the remaining touches; the
                                // re-baseline below skips the pan and zoom step for this frame.
                                continue;
                            }
                        }

                        break;
                    default:
                        // Moved and Stationary touches of tracked fingers add their current
                        // position for this frame's centre and spread.
                        if (pointers.Contains(touch.fingerId))
                        {
                            pointerPosList.Add(touch.position);
                        }

                        break;
                }
            }
        }
        else
        {
            // The mouse uses pointer id 0. Button down, held and up mirror touch Began, Moved and
            // Ended.
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 localPos;
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform,
                        Input.mousePosition,
                        uiCamera,
                        out localPos))
                {
                    Vector2Int reportPos = GetReportPos(localPos);
                    if (CalPointInRect(reportPos))
                    {
                        pointers.Add(0);
                        pointerPosList.Add(Input.mousePosition);
                        addPoint = true;
                        StopAllCoroutines();
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (pointers.Contains(0))
                {
                    pointerPosList.Add(Input.mousePosition);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (pointers.Contains(0))
                {
                    pointers.Remove(0);
                    if (draging)
                    {
                        draging = false;
                        flySpeed = GetAvarageSpeed();
                        if (flySpeed.magnitude > 1f)
                        {
                            StartCoroutine(ApplyFly());
                        }
                        else
                        {
                            flySpeed = Vector2.zero;
                        }

                        // After a mouse drag, Update returns here, which skips the position clamp
                        // and baseline update for this frame.
                        return;
                    }
                    else
                    {
                        Vector2 localPos;
                        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform,
                                Input.mousePosition, uiCamera,
                                out localPos))
                        {
                            Vector2Int reportPos = GetReportPos(localPos);
                             if (CalPointInRect(reportPos))
                            {
                                onImageClick?.Invoke(reportPos.x, reportPos.y);
                            }
                        }
                    }

                    draging = false;
                }
            }
        }

        // With no tracked positions this frame there is no pan or zoom, and the baseline keeps its
        // previous values.
        if (pointerPosList.Count == 0)
        {
            return;
        }

        Vector3 pointerCenterAndSize = GetCenterAndSize(pointerPosList);
        // Any change in the pointer set only re-baselines the centre, spread, press size and count
        // for this frame, so adding or lifting a finger never makes the image jump.
        if (addPoint || removePoint || lastPointerCount != pointerPosList.Count)
        {
            lastPointerCount = pointerPosList.Count;
            // A new finger resets the drag and pinch state. A lift keeps them, so a drag or pinch
            // continues with the remaining fingers.
            if (!removePoint)
            {
                draging = false;
                pitching = false;
            }
            lastPointerState = pointerCenterAndSize;
            pitchCenterPos = new Vector2(lastPointerState.x, lastPointerState.y);
            pressSize = rectTransform.sizeDelta;
            pointerPosList.Clear();
            return;
        }

        // A single pointer has spread 0, so zooming needs at least two pointers both at the
        // baseline and now.
        if (lastPointerState.z != 0 && pointerCenterAndSize.z != 0)
        {
            //缩放
            var pich = pointerCenterAndSize.z / lastPointerState.z;
            if (!pitching)
            {
                // Any ratio other than exactly 1 turns pinching on, and it stays on until all
                // fingers lift.
                pitching = Mathf.Abs(pich - 1) > Mathf.Epsilon;
            }

            if (pitching)
            {
                rectTransform.sizeDelta = pressSize * pich;
                // Each axis is clamped separately, so at a bound the width-to-height ratio can
                // change.
                rectTransform.sizeDelta = new Vector2(
                    Mathf.Clamp(rectTransform.sizeDelta.x, _minWidth, _maxWidth),
                    Mathf.Clamp(rectTransform.sizeDelta.y, _minHeight, _maxHeight));
            }
        }

        if (!draging)
        {
            var pointerPos = new Vector2(pointerCenterAndSize.x, pointerCenterAndSize.y);
            var offsetLength = (pointerPos - pitchCenterPos).magnitude;
            // The drag check runs in the same frame as the pinch, so a pinch whose centre moves
            // more than 5 units also pans.
            draging = offsetLength > 5;
        }

        if (draging)
        {
            // The offset since the previous frame's centre moves the image 1:1 with the pointers,
            // and it is stored as the fling velocity.
            Vector2 offectSpeed = new Vector2(pointerCenterAndSize.x - lastPointerState.x,
                pointerCenterAndSize.y - lastPointerState.y);
            speedList.Enqueue(offectSpeed);
            if (speedList.Count > 1)
            {
                speedList.Dequeue();
            }

            rectTransform.anchoredPosition += offectSpeed;
        }

        // x stays in [_minWidth − width, 0] and y stays in [0, height − _minHeight], so the image
        // edges never move inside the viewport. For example, a width of 1500 in a viewport 1000
        // wide allows x from −500 to 0.
        rectTransform.anchoredPosition = new Vector2(
            Mathf.Clamp(rectTransform.anchoredPosition.x, _minWidth - rectTransform.sizeDelta.x, 0),
            Mathf.Clamp(rectTransform.anchoredPosition.y, 0, rectTransform.sizeDelta.y - _minHeight));
        lastPointerState = new Vector3(pointerCenterAndSize.x, pointerCenterAndSize.y, lastPointerState.z);
        pointerPosList.Clear();
    }

    bool CalPointInRect(Vector2 relatePos)
    {
        // Maps a report point back to viewport space: scale by size over max, add the pan offset
        // with y inverted, then accept the point within [0, min) on both axes. For example, max
        // 2000, size 1000, x 600 and anchored x −200 give 300 − 200 = 100, which is inside.
        relatePos = new Vector2(relatePos.x / _maxWidth * rectTransform.sizeDelta.x,
            relatePos.y / _maxHeight * rectTransform.sizeDelta.y);
        relatePos += new Vector2(rectTransform.anchoredPosition.x, -rectTransform.anchoredPosition.y);
        if (relatePos.x >= 0 && relatePos.y >= 0 && relatePos.x < _minWidth && relatePos.y < _minHeight)
        {
            return true;
        }

        return false;
    }

    private IEnumerator ApplyFly()
    {
        // Each frame keeps 90% of the speed, because Lerp moves it 0.1 of the way toward zero, and
        // then applies the same clamp as Update.
        while (flySpeed.magnitude > Mathf.Epsilon)
        {
            flySpeed = Vector2.Lerp(flySpeed, Vector2.zero, 0.1f);
            rectTransform.anchoredPosition += flySpeed;
            rectTransform.anchoredPosition = new Vector2(
                Mathf.Clamp(rectTransform.anchoredPosition.x, _minWidth - rectTransform.sizeDelta.x, 0),
                Mathf.Clamp(rectTransform.anchoredPosition.y, 0, rectTransform.sizeDelta.y - _minHeight));
            yield return new WaitForEndOfFrame();
        }
    }

    public void ClickEnlarge()
    {
        // 1.1 and 0.9 are not inverses; enlarging and then narrowing leaves 0.99 of the size
        // unless a clamp intervenes.
        rectTransform.sizeDelta *= 1.1f;
        AdjustSizeAndPos();
    }

    public void ClickNarrow()
    {
        rectTransform.sizeDelta *= 0.9f;
        AdjustSizeAndPos();
    }

    private void AdjustSizeAndPos()
    {
        // Size is clamped first, so the position bounds use the final size.
        rectTransform.sizeDelta = new Vector2(
            Mathf.Clamp(rectTransform.sizeDelta.x, _minWidth, _maxWidth),
            Mathf.Clamp(rectTransform.sizeDelta.y, _minHeight, _maxHeight));
        rectTransform.anchoredPosition = new Vector2(
            Mathf.Clamp(rectTransform.anchoredPosition.x, _minWidth - rectTransform.sizeDelta.x, 0),
            Mathf.Clamp(rectTransform.anchoredPosition.y, 0, rectTransform.sizeDelta.y - _minHeight));
    }

    private Vector2Int GetReportPos(Vector2 pos)
    {
        // Scales by max over size and negates y, so points below the top edge become positive. For
        // example, local (250, −100) on a 500 × 500 image with max 1000 × 1000 gives (500, 200).
        return new Vector2Int(Mathf.RoundToInt(pos.x / rectTransform.sizeDelta.x * _maxWidth),
            Mathf.RoundToInt(-pos.y / rectTransform.sizeDelta.y * _maxHeight));
    }

    private Vector2 GetRealPos(int x, int y)
    {
        // Inverse of GetReportPos up to its rounding: it turns report coordinates back into a
        // local position, negating y again.
        return new Vector2((x) * rectTransform.sizeDelta.x / _maxWidth,
            -(y) * rectTransform.sizeDelta.y / _maxHeight);
    }

    /// <summary>
    /// 返回中心点和size 用来缩放
    /// </summary>
    /// <param name="posList"></param>
    /// <returns></returns>
    public Vector3 GetCenterAndSize(List<Vector2> posList)
    {
        if (posList == null || posList.Count <= 0)
        {
            return new Vector3(0, 0, 0);
        }

        // The centre is the mean position, and z is the diagonal of the bounding box. For example,
        // (0, 0) and (30, 40) give centre (15, 20) and size 50, while a single point gives size 0.
        Vector2 center = posList[0];
        Vector2 minPos = posList[0];
        Vector2 maxPos = posList[0];
        for (int i = 1; i < posList.Count; i++)
        {
            center += posList[i];
            minPos = new Vector2(Mathf.Min(posList[i].x, minPos.x), Mathf.Min(posList[i].y, minPos.y));
            maxPos = new Vector2(Mathf.Max(posList[i].x, maxPos.x), Mathf.Max(posList[i].y, maxPos.y));
        }

        return new Vector3(center.x / posList.Count, center.y / posList.Count, Vector2.Distance(minPos, maxPos));
    }

    private Vector2 GetAvarageSpeed()
    {
        // Drains the queue and averages it. Because the queue holds at most one entry, this is the
        // last frame's offset, and an empty queue gives zero, which means no fling.
        if (speedList.Count > 0)
        {
            Vector2 average = Vector2.zero;
            int count = 0;
            while (speedList.Count > 0)
            {
                average += speedList.Dequeue();
                count += 1;
            }

            return average / count;
        }

        return Vector2.zero;
    }
    
    public void ShowClickEffect(int x,int y,bool b)
    {
        //查询缓存池中
        for (int i = 0; i < ClickStore.Count; i++)
        {
            if (ClickStore[i].gameObject.activeSelf == false)
            {
                ClickStore[i].transform.rectTransform().anchoredPosition=GetRealPos(x,y);
                ClickStore[i].SetStateShow(b);
                return;
            }
        }


        GameObject cloneEffect= Instantiate(ClickEffectPrefab,transform);
        cloneEffect.transform.rectTransform().anchoredPosition=GetRealPos(x,y);
        var clickEffect=cloneEffect.GetComponent<HuntClickEffect>();
        ClickStore.Add(clickEffect);
        clickEffect.SetStateShow(b);
    }

}
