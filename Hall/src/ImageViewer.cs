/*
 * Turns pointer input into pan, pinch zoom and click handling for a UI image inside a viewport
 * given by its parent's rect. Each frame, Update collects the positions of tracked pointers and
 * reduces them with GetCenterAndSize to a center plus a spread. When the pointer set changes, it
 * stores a baseline. On later frames it scales the image from that baseline, moves it by the
 * change in center, and clamps both size and position. Releasing during a drag starts the ApplyFly
 * coroutine with the last frame's movement, and a new press stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageViewer : MonoBehaviour
{
    private RectTransform rectTransform;

    //限制移动的范围
    private int _maxWidth;
    /// <summary>
    /// Start sets the minimum to the viewport size and the maximum to 1.5 times it, so the image
    /// can never be smaller than the viewport.
    /// </summary>
    private int _maxHeight;
    private int _minWidth;
    private int _minHeight;

    public bool draging; //拖拽状态（排除缩放导致的移动）
    public bool pitching; //捏合状态
    
    
    // 点击回调
    public Action onImageClick;

    /// <summary>
    /// x and y hold the pointer center; z holds the spread taken when the pointer set last changed,
    /// and pinch ratios are measured against it.
    /// </summary>
    public Vector3 lastPointerState; //上一帧指针状态（指针对称中心、指针距离（缩放的基本值））
    public List<int> pointers = new List<int>(); //指针id列表（记录每一个指针，用于处理指针的按下、弹出）
    /// <summary>
    /// The center at the last baseline reset; a drag starts once the center moves more than 5 units
    /// from here.
    /// </summary>
    private Vector2 pitchCenterPos; //捏合中心位置
    /// <summary>
    /// The size stored at the last baseline reset; pinch scaling multiplies this, not the current
    /// size, so the ratio stays relative to the press.
    /// </summary>
    private Vector2 pressSize; //初始按下时图片大小

    public List<Vector2> pointerPosList = new List<Vector2>(); //指针位置列表（用于计算平均中心、距离）
    /// <summary>
    /// Holds at most one entry, so the fling speed is the movement of the last dragged frame.
    /// </summary>
    private Queue<Vector2> speedList = new Queue<Vector2>(); //移动速度队列（用于平均计算速度）
    /// <summary>
    /// Compared against the current pointer count to detect a pointer being added or removed on a
    /// frame with no press or release.
    /// </summary>
    private int lastPointerCount; //上一次指针数量（用于检测指针数量变化）
    private Vector2 flySpeed; //离开屏幕后的飞行速度

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        var parent = rectTransform.parent;
        // For example, an 800x600 viewport gives a minimum of 800x600 and a maximum of 1200x900.
        _minWidth = (int)parent.rectTransform().rect.width; //父级视口尺寸
        _minHeight = (int)parent.rectTransform().rect.height;

        SetMaxSize((int) (_minWidth * 1.5f), (int) (_minHeight * 1.5f)); //放大1.5倍
    }

    private void SetMaxSize(int maxWidth, int maxHeight)
    {
        _maxWidth = maxWidth;
        _maxHeight = maxHeight;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0)) //测试：缩小
        {
            ClickNarrow();
        }

        if (Input.GetKeyDown(KeyCode.Alpha1)) //测试：放大
        {
            ClickEnlarge();
        }

        bool pointerDown = false; //按下和抬起标记（本帧状态，不需要记录在类中）
        bool pointerUp = false;

        if (Input.touchCount > 0) //安卓或真机，有触屏
        {
            for (int i = 0; i < Input.touchCount; i++) //遍历多点触屏
            {
                Touch touch = Input.GetTouch(i);
                switch (touch.phase)
                {
                    case TouchPhase.Began: //第一次响应此id
                        // Only finger ids recorded here contribute positions on later frames.
                        pointers.Add(touch.fingerId);
                        pointerPosList.Add(touch.position);
                        pointerDown = true;
                        // A new touch halts any fling still running from an earlier release.
                        StopAllCoroutines();
                        break;

                    case TouchPhase.Stationary: //停留
                    case TouchPhase.Moved: //移动
                        if (pointers.Contains(touch.fingerId)) //属于自然图片范围内响应的事件
                        {
                            pointerPosList.Add(touch.position);
                        }

                        break;

                    case TouchPhase.Ended: //抬起
                    case TouchPhase.Canceled: //取消
                        if (pointers.Contains(touch.fingerId)) //跳过不相关事件处理
                        {
                            pointerUp = true;
                            pointers.Remove(touch.fingerId);
                            pointerPosList.Remove(touch.position);

                            // Drag takes priority over pinch. Releasing some fingers keeps the
                            // state, and only the last release ends it.
                            if (draging)
                            {
                                //拖拽状态优先
                                if (pointers.Count == 0) //平均抬起
                                {
                                    draging = false;
                                    flySpeed = GetAvarageSpeed(); //抬起时获取速度
                                    // Speeds of 1 unit per frame or less are dropped instead of
                                    // starting a fling.
                                    if (flySpeed.magnitude > 1)
                                    {
                                        StartCoroutine(ApplyFly()); //使用多余速度飞行
                                    }
                                    else
                                    {
                                        flySpeed = Vector2.zero;
                                    }
                                }
                            }
                            else if (pitching)
                            {
                                //非拖拽状态下的缩放
                                if (pointers.Count == 0) //全部指针抬起才解除缩放状态
                                {
                                    pitching = false;
                                }
                            }
                            else
                            {
                                //未处理任何范围内响应的事件，是点击
                                onImageClick?.Invoke();

                                // Returning here skips the remaining touches and the rest of this
                                // frame's processing.
                                return;
                            }
                        }

                        break;
                }
            }
        }
        else //其他情况，模拟鼠标行为以方便测试
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The left mouse button is tracked as pointer id 0, so one mouse pointer follows
                // the same path as a single touch.
                pointers.Add(0);
                pointerPosList.Add(Input.mousePosition);
                pointerDown = true;
                StopAllCoroutines();
            }
            else if (Input.GetMouseButton(0))
            {
                if (pointers.Contains(0)) //属于自然图片范围内响应的事件
                {
                    pointerPosList.Add(Input.mousePosition);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (pointers.Contains(0)) //跳过不相关事件处理
                {
                    pointers.Remove(0);

                    if (draging)
                    {
                        draging = false;
                        flySpeed = GetAvarageSpeed();
                        if (flySpeed.magnitude > 1)
                        {
                            StartCoroutine(ApplyFly());
                        }
                        else
                        {
                            flySpeed = Vector2.zero;
                        }

                        // After a drag ends, the frame ends here, so the release does not count as
                        // a click.
                        return;
                    }
                    else
                    {
                        //离开时未处于拖拽视为点击
                        onImageClick?.Invoke();
                    }

                    draging = false;
                }
            }
        }

        // No tracked pointer reported a position this frame, so there is nothing to move or scale.
        if (pointerPosList.Count == 0) //未进入处理
        {
            return;
        }

        // With a single pointer, z is 0, so one finger can drag but never pinch.
        var center = GetCenterAndSize(pointerPosList);

        if (pointerDown || pointerUp || lastPointerCount != pointerPosList.Count)
        {
            //判断按下的时机
            lastPointerCount = pointerPosList.Count;
            // A frame with a new press clears both states. A frame that only releases pointers
            // keeps them, so lifting one of two fingers does not end a drag.
            draging = draging && pointerUp && !pointerDown; //仅抬起部分指针时保留拖拽和捏合状态
            pitching = pitching && pointerUp && !pointerDown;

            // The baseline is reset and nothing moves on this frame, which avoids a jump when the
            // number of pointers changes.
            lastPointerState = center;
            pitchCenterPos = new Vector2(lastPointerState.x, lastPointerState.y); //捏合状态下的中心位置作为按下中心
            pressSize = rectTransform.sizeDelta; //保存按下时当前大小，后面根据已保存大小，结合距离比进行缩放

            pointerPosList.Clear();
        }
        else
        {
            // Both spreads must be nonzero, which requires at least two distinct pointers now and
            // at the baseline.
            if (lastPointerState.z != 0 && center.z != 0)
            {
                //计算缩放比
                var radio = center.z / lastPointerState.z;

                if (!pitching) //非捏合状态，判断是否进入捏合
                {
                    // Any spread change larger than float epsilon enters the pinch state, and it
                    // stays set until every pointer is released.
                    pitching = Math.Abs(radio - 1) > Mathf.Epsilon;
                }

                if (pitching)
                {
                    //改变图片大小
                    rectTransform.sizeDelta = pressSize * radio;
                    //clamp最小最大
                    rectTransform.sizeDelta =
                        new Vector2(Mathf.Clamp(rectTransform.sizeDelta.x, _minWidth, _maxWidth),
                            Mathf.Clamp(rectTransform.sizeDelta.y, _minHeight, _maxHeight));
                }
            }

            if (!draging) //没有拖拽状态，判断是否移动中心太多，进入拖拽状态
            {
                var s = new Vector2(center.x - pitchCenterPos.x, center.y - pitchCenterPos.y);
                if (s.magnitude > 5) //中心位置移动超过阈值，进入拖拽状态
                {
                    draging = true;
                }
            }

            if (draging)
            {
                //在拖拽状态下，改变图片的位置
                var speed = new Vector2(center.x - lastPointerState.x, center.y - lastPointerState.y);
                speedList.Enqueue(speed);
                if (speedList.Count > 1)
                {
                    speedList.Dequeue();
                }

                rectTransform.anchoredPosition += speed;
            }

            // This keeps the image covering the viewport. With width 1200 and a viewport width of
            // 800, x stays within [-400, 0], and y stays within [0, size.y - viewport height]. At
            // the minimum size, the position is locked at (0,0).
            rectTransform.anchoredPosition =
                new Vector2(
                    Mathf.Clamp(rectTransform.anchoredPosition.x, _minWidth - rectTransform.sizeDelta.x,
                        0),
                    Mathf.Clamp(rectTransform.anchoredPosition.y, 0,
                        rectTransform.sizeDelta.y - _minHeight)
                );

            // Only the center advances. z keeps the baseline spread, so the next frame's ratio is
            // still measured against the press.
            lastPointerState = new Vector3(center.x, center.y, lastPointerState.z);
            pointerPosList.Clear();
        }
    }

    bool CalPointInRect(Vector2 relatePos)
    {
        // Scales the point by the current size divided by the maximum size, offsets it by the
        // anchored position with y negated, and then checks that it falls within the viewport
        // rectangle.
        relatePos = new Vector2(relatePos.x / _maxWidth * rectTransform.sizeDelta.x,
            relatePos.y / _maxHeight * rectTransform.sizeDelta.y);
        relatePos += new Vector2(rectTransform.anchoredPosition.x, -rectTransform.anchoredPosition.y);

        if (relatePos.x >= 0 && relatePos.y >= 0 && relatePos.x < _minWidth && relatePos.y < _minHeight)
        {
            return true;
        }

        return false;
    }

    // 手指离开后继续飞行一段位移
    IEnumerator ApplyFly()
    {
        while (flySpeed.magnitude > Mathf.Epsilon)
        {
            // Each pass keeps 90% of the speed, so 20 per frame becomes 18, then 16.2, and so on,
            // for roughly 180 units in total before clamping.
            flySpeed = Vector2.Lerp(flySpeed, Vector2.zero, 0.1f); //逐渐减小速度
            rectTransform.anchoredPosition += flySpeed;
            rectTransform.anchoredPosition =
                new Vector2(
                    Mathf.Clamp(rectTransform.anchoredPosition.x, _minWidth - rectTransform.sizeDelta.x,
                        0),
                    Mathf.Clamp(rectTransform.anchoredPosition.y, 0,
                        rectTransform.sizeDelta.y - _minHeight)
                );
            // The loop steps once per frame and ends when the speed drops to float epsilon or
            // below.
            yield return new WaitForEndOfFrame(); //等待一帧
        }
    }

    public void ClickEnlarge()
    {
        // Each press grows the size by 10%, for example 800 to 880. Five presses would reach about
        // 1288, which is clamped to 1200.
        rectTransform.sizeDelta *= 1.1f;
        AdjustSizeAndPos();
    }

    public void ClickNarrow()
    {
        rectTransform.sizeDelta *= 0.9f;
        AdjustSizeAndPos();
    }

    /// <summary>
    /// Size must be clamped before position, because the allowed position range is computed from
    /// the clamped size.
    /// </summary>
    void AdjustSizeAndPos()
    {
        rectTransform.sizeDelta = new Vector2(
            Mathf.Clamp(rectTransform.sizeDelta.x, _minWidth, _maxWidth),
            Mathf.Clamp(rectTransform.sizeDelta.y, _minHeight, _maxHeight));
        rectTransform.anchoredPosition =
            new Vector2(
                Mathf.Clamp(rectTransform.anchoredPosition.x, _minWidth - rectTransform.sizeDelta.x,
                    0),
                Mathf.Clamp(rectTransform.anchoredPosition.y, 0,
                    rectTransform.sizeDelta.y - _minHeight)
            );
    }


    /// <summary>
    /// 获取多个点的平均中心与最大距离
    /// </summary>
    /// <param name="posList"></param>
    /// <returns></returns>
    public Vector3 GetCenterAndSize(List<Vector2> posList)
    {
        // A null or empty list gives a zero vector, which Update treats as having no spread.
        if (posList == null || posList.Count <= 0)
            return new Vector3(0, 0, 0);

        Vector2 avg_pos = posList[0];
        Vector2 min_pos = posList[0];
        Vector2 max_pos = posList[0];

        // z is the diagonal of the points' bounding box, not the largest pairwise distance. For
        // example, (0,0) and (30,40) give center (15,20) and z 50.
        for (int i = 1; i < posList.Count; i++)
        {
            avg_pos += posList[i];
            min_pos = new Vector2(Mathf.Min(posList[i].x, min_pos.x),
                Mathf.Min(posList[i].y, min_pos.y));
            max_pos = new Vector2(Mathf.Max(posList[i].x, max_pos.x),
                Mathf.Max(posList[i].y, max_pos.y));
        }

        return new Vector3(avg_pos.x / posList.Count,
            avg_pos.y / posList.Count,
            Vector2.Distance(min_pos, max_pos));
    }

    /// <summary>
    /// GetAvarageSpeed: 获得最近时间（共1帧）的速度
    /// </summary>
    /// <returns></returns>
    private Vector2 GetAvarageSpeed()
    {
        if (speedList.Count > 0)
        {
            Vector2 total = Vector2.zero;
            int n = 0;

            // This empties the queue, so a second call without new drag frames returns zero.
            while (speedList.Count > 0)
            {
                total += speedList.Dequeue();
                n++;
            }

            return total / n;
        }

        return Vector2.zero;
    }
}
