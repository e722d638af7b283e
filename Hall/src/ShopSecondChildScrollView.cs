/*
 * Works like ShopChildScrollView but snaps with a ShopPageView and forwards begin, drag and end
 * events to an optional nested ShopChildScrollView. With slideType 0, the same angle test picks
 * the rect and also records whether the drag was vertical. With other values, only the exact ends
 * of this rect's horizontal range combined with the accumulated swipe hand the drag to the outer
 * rect. OnEndDrag re-enables both rects, resets the state, and forwards the end to pageView unless
 * the last slideType 0 decision was vertical.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Sprites;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Each value maps to one enabled pair in the OnDrag switch; NoState enables both.
/// </summary>
public enum ShopSecondSlideType
{
    NoState,
    SlideState,
    LeftSlideState,
    RightSlideStat
}

/// <summary>
/// 子Scrollview可以滑动的Scrollview，拉到边显示下一个scrollview
/// </summary>
public class ShopSecondChildScrollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect anotherScrollRect; // 另一个

    private ScrollRect thisScrollRect; // 当前
    public ShopPageView pageView; // 横滑PageView
    public int slideType; // 0 : 控制上下，1 : 控制左右

    private Vector2 dragBeginPosition;

    // 累计的滑动距离，因为可能会有P点击的时候scroll30像素，再滑动的时候水平滑动了30像素，
    // 这样瞬时判断即使垂直滑动返回的水平距离也不一定是0（大于0的正数）
    // 所以这里计算开始拖拽到当前拖拽过程中的距离
    private float swipeDistance;

    private ShopSecondSlideType _currentSlideType;
    public ShopChildScrollView ChildScrollView;
    /// <summary>
    /// Set only on the slideType 0 path. For other types it stays false after OnBeginDrag, so
    /// pageView always receives the drag end.
    /// </summary>
    private bool _isVerticalSlide;

    private void Start()
    {
        thisScrollRect = GetComponent<ScrollRect>();
        if (anotherScrollRect == null)
        {
            anotherScrollRect = GetComponentsInParent<ScrollRect>()[1];
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        anotherScrollRect.OnBeginDrag(eventData);
        pageView.OnBeginDrag(eventData);
        if (ChildScrollView != null) ChildScrollView.OnBeginDrag(eventData);
        dragBeginPosition = eventData.position;
        // Cleared on every drag start so a vertical decision from an earlier drag is not reused.
        _isVerticalSlide = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        anotherScrollRect.OnDrag(eventData);
        if (ChildScrollView != null) ChildScrollView.OnDrag(eventData);
        Vector2 position = eventData.position;
        Vector2 swipeVector = position - dragBeginPosition;
        dragBeginPosition = position;
        swipeDistance += swipeVector.x;

        if (slideType == 0)
        {
            // 第一个ScrollView只能上下滑动，先判断当前滑动是水平还是垂直，要设置吃进哪个事件
            float angle = Vector2.Angle(eventData.delta, Vector2.up);
            // An angle from up between 45° and 135° is a mostly horizontal drag, which goes to the
            // outer rect and is recorded as not vertical.
            if (angle > 45 && angle < 135)
            {
                thisScrollRect.enabled = false;
                anotherScrollRect.enabled = true;
                _isVerticalSlide = false;
            }
            else
            {
                anotherScrollRect.enabled = false;
                thisScrollRect.enabled = true;
                _isVerticalSlide = true;
            }
        }
        else
        {
            // Only exact ends count here. At 0 with a leftward swipe, no check matches, so the
            // state from an earlier event, or NoState after a reset, stays in place.
            if (thisScrollRect.horizontalNormalizedPosition <= 0 && swipeDistance > 0)
            {
                _currentSlideType = ShopSecondSlideType.LeftSlideState;
            }

            if (thisScrollRect.horizontalNormalizedPosition >= 1 && swipeDistance < 0)
            {
                _currentSlideType = ShopSecondSlideType.RightSlideStat;
            }

            // Any interior position keeps the drag in this rect and replaces an earlier edge
            // state.
            if (thisScrollRect.horizontalNormalizedPosition > 0 && thisScrollRect.horizontalNormalizedPosition < 1)
            {
                _currentSlideType = ShopSecondSlideType.SlideState;
            }

            switch (_currentSlideType)
            {
                case ShopSecondSlideType.NoState:
                    thisScrollRect.enabled = true;
                    anotherScrollRect.enabled = true;
                    break;
                case ShopSecondSlideType.SlideState:
                    thisScrollRect.enabled = true;
                    anotherScrollRect.enabled = false;
                    break;
                case ShopSecondSlideType.LeftSlideState:
                    thisScrollRect.enabled = false;
                    anotherScrollRect.enabled = true;
                    break;
                case ShopSecondSlideType.RightSlideStat:
                    thisScrollRect.enabled = false;
                    anotherScrollRect.enabled = true;
                    break;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (anotherScrollRect != null)
        {
            anotherScrollRect.OnEndDrag(eventData);
            anotherScrollRect.enabled = true;
            thisScrollRect.enabled = true;
        }

        // Reset before forwarding, so the next drag starts with both rects enabled.
        _currentSlideType = ShopSecondSlideType.NoState;
        // 更新PageView选中项
        if (pageView != null && !_isVerticalSlide)
            pageView.OnEndDrag(eventData);
        if (ChildScrollView != null) ChildScrollView.OnEndDrag(eventData);
        // Cleared so the next drag accumulates its swipe from zero.
        swipeDistance = 0;
    }
}
