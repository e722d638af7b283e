/*
 * Splits a drag between this ScrollRect and an outer one, anotherScrollRect, by toggling their
 * enabled flags on every drag event. Begin, drag and end events go to the outer rect, and begin
 * and end also go to pageView. With slideType 0, drags that are more horizontal than vertical go
 * to the outer rect and the rest stay here. With other values, the horizontal position of this
 * rect and the accumulated horizontal swipe pick a ShopSlideType, whose switch decides which rects
 * are enabled, so pulling past an end hands the drag outward. OnEndDrag re-enables both rects and
 * resets the swipe and the state.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Sprites;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Each value maps to one enabled/disabled pair in the switches of OnDrag and OnEndDrag.
/// </summary>
public enum ShopSlideType
{
    NoState,
    SlideState,
    LeftSlideState,
    RightSlideStat,
    KaiHeiPageLeftState,
    VerticalSlide
}

/// <summary>
/// 子Scrollview可以滑动的Scrollview，拉到边显示下一个scrollview
/// </summary>
public class ShopChildScrollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect anotherScrollRect; // 另一个

    private ScrollRect thisScrollRect; // 当前
    public PageView pageView; // 横滑PageView
    /// <summary>
    /// Any value other than 0 takes the edge-based path.
    /// </summary>
    public int slideType; // 0 : 控制上下，1 : 控制左右

    private Vector2 dragBeginPosition;

    // 累计的滑动距离，因为可能会有P点击的时候scroll30像素，再滑动的时候水平滑动了30像素，
    // 这样瞬时判断即使垂直滑动返回的水平距离也不一定是0（大于0的正数）
    // 所以这里计算开始拖拽到当前拖拽过程中的距离
    private float swipeDistance;

    private ShopSlideType _currentSlideType;

    private void Start()
    {
        thisScrollRect = GetComponent<ScrollRect>();
        if (anotherScrollRect == null)
        {
            // GetComponentsInParent also returns this object's own ScrollRect first, so index 1 is
            // the nearest ScrollRect above it. At least one must exist above.
            anotherScrollRect = GetComponentsInParent<ScrollRect>()[1];
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Starting the outer rect's drag here lets it take over in the middle of the drag once it
        // is enabled.
        anotherScrollRect.OnBeginDrag(eventData);
        pageView.OnBeginDrag(eventData);
        dragBeginPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Debugger.Log(this + "ChildScollView:" + _currentSlideType.ToString() + "  another sroll" + anotherScrollRect +
                   " is enable:" + anotherScrollRect.enabled);
        // The outer rect receives every drag event; the enabled flags set below decide which rect
        // actually scrolls.
        anotherScrollRect.OnDrag(eventData);

        Vector2 position = eventData.position;
        // dragBeginPosition is overwritten right after use, so swipeVector is only the movement
        // since the previous event.
        Vector2 swipeVector = position - dragBeginPosition;
        dragBeginPosition = position;
        swipeDistance += swipeVector.x;

        if (slideType == 0)
        {
            // 第一个ScrollView只能上下滑动，先判断当前滑动是水平还是垂直，要设置吃进哪个事件
            float angle = Vector2.Angle(eventData.delta, Vector2.up);
            // An angle from up between 45° and 135° means the drag is more horizontal than
            // vertical. A delta of (10, 2) is about 79° and goes to the outer rect; (2, 10) is
            // about 11° and stays here.
            if (angle > 45 && angle < 135)
            {
                thisScrollRect.enabled = false;
                anotherScrollRect.enabled = true;
            }
            else
            {
                anotherScrollRect.enabled = false;
                thisScrollRect.enabled = true;
            }
        }

        // Nothing below runs until the accumulated horizontal swipe moves away from zero.
        if (Mathf.Abs(swipeDistance) > 0.01)
        {
            if (slideType == 0)
            {
                // 第一个ScrollView只能上下滑动，先判断当前滑动是水平还是垂直，要设置吃进哪个事件
                float angle = Vector2.Angle(eventData.delta, Vector2.up);
                if (angle > 45 && angle < 135)
                {
                    thisScrollRect.enabled = false;
                    anotherScrollRect.enabled = true;
                }
                else
                {
                    anotherScrollRect.enabled = false;
                    thisScrollRect.enabled = true;
                }
            }
            else
            {
                float angle = Vector2.Angle(eventData.delta, Vector2.up);
                // Near either end, a horizontal drag sets NoState and a vertical one sets
                // VerticalSlide. The checks that follow may still override this.
                if (thisScrollRect.horizontalNormalizedPosition < 0.1 ||
                    thisScrollRect.horizontalNormalizedPosition > 0.98)
                {
                    if (angle > 45 && angle < 135)
                    {
                        _currentSlideType = ShopSlideType.NoState;
                    }
                    else
                    {
                        _currentSlideType = ShopSlideType.VerticalSlide;
                    }
                }

                // Rounding to two decimals makes 0.004 count as 0. Above 0.98 the raw value is
                // kept, so only a true 1 counts as the right end.
                var round = Mathf.Round(thisScrollRect.horizontalNormalizedPosition * 100) / 100;
                if (thisScrollRect.horizontalNormalizedPosition > 0.98f)
                {
                    round = thisScrollRect.horizontalNormalizedPosition;
                }

                // The later checks override earlier ones, so their order matters. If none applies,
                // the state from an earlier event stays in place.
                if (round <= 0 && swipeDistance > 0)
                {
                    _currentSlideType = ShopSlideType.LeftSlideState;
                }

                if (round >= 0.97 && swipeDistance < 0)
                {
                    _currentSlideType = ShopSlideType.RightSlideStat;
                }

                if (round >= 0.97 && swipeDistance > 0)
                {
                    _currentSlideType = ShopSlideType.KaiHeiPageLeftState;
                }

                // An interior value replaces any edge state. At 0.985 with a leftward swipe, the
                // state first becomes RightSlideStat and then SlideState here, so the edge states
                // survive only at exactly 0 or at 1 and above.
                if (round > 0 && round < 1)
                {
                    _currentSlideType = ShopSlideType.SlideState;
                }

                // At exactly 1, anything but a leftward pull stays with this rect. For example,
                // KaiHeiPageLeftState from a rightward swipe becomes SlideState.
                if (Math.Abs(round - 1) < 0.0001 && _currentSlideType != ShopSlideType.RightSlideStat)
                {
                    _currentSlideType = ShopSlideType.SlideState;
                }

                // Left and right slides hand the drag to the outer rect. SlideState and
                // KaiHeiPageLeftState keep it here. NoState enables both, and VerticalSlide
                // disables both.
                switch (_currentSlideType)
                {
                    case ShopSlideType.NoState:
                        thisScrollRect.enabled = true;
                        anotherScrollRect.enabled = true;
                        break;
                    case ShopSlideType.SlideState:
                        anotherScrollRect.enabled = false;
                        thisScrollRect.enabled = true;
                        break;
                    case ShopSlideType.LeftSlideState:
                        thisScrollRect.enabled = false;
                        anotherScrollRect.enabled = true;
                        break;
                    case ShopSlideType.RightSlideStat:
                        anotherScrollRect.enabled = true;
                        thisScrollRect.enabled = false;
                        break;
                    case ShopSlideType.KaiHeiPageLeftState:
                        anotherScrollRect.enabled = false;
                        thisScrollRect.enabled = true;
                        break;
                    case ShopSlideType.VerticalSlide:
                        anotherScrollRect.enabled = false;
                        thisScrollRect.enabled = false;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (anotherScrollRect != null)
        {
            // After forwarding the end event, both rects are re-enabled so the next drag starts
            // unrestricted.
            anotherScrollRect.OnEndDrag(eventData);
            anotherScrollRect.enabled = true;
            thisScrollRect.enabled = true;
        }

        Debugger.Log("Child Scroll View onEndDrag:" + pageView);
        // 更新PageView选中项
        if (pageView != null)
            pageView.OnEndDrag(eventData);
        // Cleared so the next drag accumulates from zero.
        swipeDistance =
            0;


        // _currentSlideType is reset to NoState, so this switch keeps both rects enabled for the
        // next drag's begin event.
        _currentSlideType = ShopSlideType.NoState;
        switch (_currentSlideType)
        {
            case ShopSlideType.NoState:
                thisScrollRect.enabled = true;
                anotherScrollRect.enabled = true;
                break;
            case ShopSlideType.SlideState:
                anotherScrollRect.enabled = false;
                thisScrollRect.enabled = true;
                break;
            case ShopSlideType.LeftSlideState:
                thisScrollRect.enabled = false;
                anotherScrollRect.enabled = true;
                break;
            case ShopSlideType.RightSlideStat:
                anotherScrollRect.enabled = true;
                thisScrollRect.enabled = false;
                break;
            case ShopSlideType.KaiHeiPageLeftState:
                anotherScrollRect.enabled = false;
                thisScrollRect.enabled = true;
                break;
            case ShopSlideType.VerticalSlide:
                anotherScrollRect.enabled = false;
                thisScrollRect.enabled = false;
                break;
        }
    }
}
