/*
 * Lets a nested ScrollRect share drags with the ScrollRect that encloses it. Every drag event is
 * forwarded to the outer rect, the page view and the optional ChildScrollView, and each OnDrag
 * enables one of the two rects and disables the other. With slideType 0 the choice follows the
 * direction of each drag step; otherwise it follows whether this rect sits at either end of its
 * horizontal range. OnEndDrag re-enables both rects and clears the per-drag state so the next drag
 * starts fresh.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; // 需要包含UI命名空间

public class KaiHeiChildScrollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //第一层ScorllView
    public ScrollRect anotherScrollRect;
    //第二层ScorllView
    private ScrollRect thisScrollRect;
    //横向ScrollView左右滚动控件
    public KaiHeiPageView pageView;
    //0是横向，1是纵向
    public int slideType = 0;
    //拖动开始时的鼠标位置
    private Vector2 dragBeginPosition;
    //拖动距离
    private float swipeDistance;
    //滚动状态
    private SlideType _currentSlideType;
    //是否横向滑动，通知横向选项需要变化
    public ChildScrollView ChildScrollView;
    //是否纵向滑动
    private bool _isVerticalSlide;
    void Start()
    {
        thisScrollRect = GetComponent<ScrollRect>();
        if (anotherScrollRect == null)
        {
            // GetComponentsInParent starts with this object's own ScrollRect, so index 1 is the
            // nearest enclosing one; this needs at least one ScrollRect above this object.
            anotherScrollRect = GetComponentsInParent<ScrollRect>()[1];
        }
    }

    //开始拖动后立即触发
    public void OnBeginDrag(PointerEventData eventData)
    {
        //将鼠标拖动事件传递给anotherScrollRect
        anotherScrollRect.OnBeginDrag(eventData);
        //左右横向滚动坐标赋值
        pageView.OnBeginDrag(eventData);
        //滚动条位置刷新
        ChildScrollView?.OnBeginDrag(eventData);
        //获取当前鼠标位置
        dragBeginPosition = eventData.position;
        // Only the slideType 0 branch of OnDrag sets this, and OnEndDrag reads it to decide
        // whether the page view gets the end of the drag.
        _isVerticalSlide = false;
    }

    /// <summary>
    /// Each event moves dragBeginPosition to the current point, so diffVector is the step since the
    /// last event and swipeDistance sums the horizontal travel of the whole drag: right 30 then
    /// left 10 gives 20.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        //将鼠标拖动事件传递给父类ScrollRect
        anotherScrollRect.OnDrag(eventData); 
        //滚动条位置刷新
        ChildScrollView?.OnDrag(eventData);
        //获取当前鼠标位置
        var dragPosition = eventData.position;
        //获取鼠标位置之间的向量
        var diffVector = dragPosition - dragBeginPosition;
        //拖动开始坐标更新
        dragBeginPosition = dragPosition;
        //计算滑动距离
        swipeDistance += diffVector.x;
        //如果是纵向滚动容器
        if (slideType == 0)
        {
            //计算两个向量之间的夹角的角度
            float touchDirAngle = Vector2.Angle(eventData.delta,Vector2.up);
            // A mostly sideways step, such as delta (10, 1) at about 84 degrees from up, hands
            // scrolling to the outer rect; a mostly vertical step such as (1, 10) at about 6
            // degrees keeps it here.
            if(touchDirAngle > 45 && touchDirAngle < 135)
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
            //在起始位置往左滑动
            if (thisScrollRect.horizontalNormalizedPosition <= 0 && swipeDistance > 0)
            {
                // Dragging right while this rect is already at its left end passes the drag on to
                // the outer rect.
                _currentSlideType = SlideType.LeftSlideState;
            }

            //在终点右侧往右滑动
            if (thisScrollRect.horizontalNormalizedPosition >= 1 && swipeDistance < 0)
            {
                _currentSlideType = SlideType.RightSlideStat;
            }

            //用于判断是否是滑动状态
            if (thisScrollRect.horizontalNormalizedPosition > 0 && thisScrollRect.horizontalNormalizedPosition < 1)
            {
                _currentSlideType = SlideType.SlideState;
            }

            // If none of the three tests matched, the state from the previous event stays in
            // force; NoState, set only in OnEndDrag, leaves both rects enabled.
            switch (_currentSlideType)
            {
                case SlideType.NoState:
                    thisScrollRect.enabled = true;
                    anotherScrollRect.enabled = true;
                    break;
                case SlideType.SlideState:
                    thisScrollRect.enabled = true;
                    anotherScrollRect.enabled = false;
                    break;
                case SlideType.LeftSlideState:
                    thisScrollRect.enabled = false;
                    anotherScrollRect.enabled = true;
                    break;
                case SlideType.RightSlideStat:
                    thisScrollRect.enabled = false;
                    anotherScrollRect.enabled = true;
                    break;
                default:
                    break;
            }
        }
    }

    //结束拖动
    public void OnEndDrag(PointerEventData eventData)
    {
        if(anotherScrollRect!=null)
        {
            anotherScrollRect.OnEndDrag(eventData);
        anotherScrollRect.enabled = true;
        thisScrollRect.enabled = true;


        }
        _currentSlideType = SlideType.NoState;
        // A drag that ended in vertical mode is not passed to the page view, so the page does not
        // snap after a vertical scroll.
        if (pageView != null && !_isVerticalSlide)
        {
            pageView.OnEndDrag(eventData);
        }

        if (ChildScrollView != null)
        {
            ChildScrollView.OnEndDrag(eventData);
        }
        // Reset here rather than in OnBeginDrag, so each drag's sum starts at zero.
        swipeDistance = 0;
    }
}
