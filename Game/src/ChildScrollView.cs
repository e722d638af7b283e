/*
 * Shares drags between this ScrollRect and an enclosing one. Each drag event is forwarded to the
 * parent ScrollRect, and begin and end also reach pageView. While dragging, the enabled flags of
 * both ScrollRects are switched so the one suited to the gesture moves. With slideType 0 the
 * choice follows the drag angle; otherwise it also uses this ScrollRect's horizontal position and
 * the summed horizontal swipe.
 */
using UnityEngine.EventSystems;

public class ChildScrollView :
    UnityEngine.MonoBehaviour,
    IBeginDragHandler,
    IEventSystemHandler,
    IDragHandler,
    IEndDragHandler {
    public UnityEngine.UI.ScrollRect anotherScrollRect; //父级滚动条.

    /// <summary>
    /// 滑动方式设置
    /// 0：特殊页面特殊滑动方式
    /// 1：其他类型  
    /// </summary>
    public int slideType = 0;

    private UnityEngine.UI.ScrollRect thisScrollRect; //当前自身滚动条.
    public PageView pageView;

    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        thisScrollRect = GetComponent<UnityEngine.UI.ScrollRect>();
        // GetComponentsInParent includes this object, so index 0 is its own ScrollRect and index 1
        // is the nearest enclosing one.
        if (anotherScrollRect == null)
            anotherScrollRect = GetComponentsInParent<UnityEngine.UI.ScrollRect>()[1];
    }

    private SlideType _currentSlideType = SlideType.NoState;

    UnityEngine.Vector2 dragBeginPosition; // 记录拖拽开始的位置
    float swipeDistance = 0f; // 记录滑动距离

    public void OnBeginDrag(PointerEventData eventData) {
        anotherScrollRect.OnBeginDrag(eventData);
        pageView.OnBeginDrag(eventData);
        dragBeginPosition = eventData.position; // 记录拖拽开始的位置
        // Only an object with this name gives its own ScrollRect the drag from the first frame.
        if (name == "ActivityUIScrollView") {
            anotherScrollRect.enabled = false;
            thisScrollRect.enabled = true;
        }
    }


    public void OnDrag(PointerEventData eventData) {
        anotherScrollRect.OnDrag(eventData);
        var dragEndPosition = eventData.position;
        // dragBeginPosition is overwritten next, so delta is the motion since the previous OnDrag
        // and swipeDistance becomes the net horizontal travel; a positive value means rightward.
        UnityEngine.Vector2 delta = dragEndPosition - dragBeginPosition;
        dragBeginPosition = dragEndPosition;
        swipeDistance += delta.x;
        if (slideType == 0) {
            // 计算拖动方向与 Y 轴正方向的夹角
            var angle = UnityEngine.Vector2.Angle(eventData.delta, UnityEngine.Vector2.up);
            // Between 45 and 135 degrees the motion is closer to horizontal, so the parent
            // scrolls; for example, a delta of (10, 2) is about 79 degrees.
            if (angle > 45 && angle < 135) {
                thisScrollRect.enabled = false;
                anotherScrollRect.enabled = true;
            }
            else {
                anotherScrollRect.enabled = false;
                thisScrollRect.enabled = true;
            }
        }
        else {

            float dragAngle = UnityEngine.Vector2.Angle(eventData.delta, UnityEngine.Vector2.up);
            // Near either end, a horizontal drag lets both ScrollRects move and a vertical one
            // disables both, unless a check below overrides it.
            if (thisScrollRect.horizontalNormalizedPosition < 0.1 ||
                thisScrollRect.horizontalNormalizedPosition > 0.98) {

                if (dragAngle > 45 && dragAngle < 135) {
                    _currentSlideType = SlideType.NoState;
                }
                else {
                    _currentSlideType = SlideType.VerticalSlide;
                }
            }

            float currentHorizontalNormalizedPosition =
                UnityEngine.Mathf.Round(thisScrollRect.horizontalNormalizedPosition * 100) / 100;
            if (thisScrollRect.horizontalNormalizedPosition > 0.98) {
                currentHorizontalNormalizedPosition = thisScrollRect.horizontalNormalizedPosition;
            }

            // Later matches replace earlier ones, and any position strictly between 0 and 1 ends
            // as SlideState: a raw 0.985 with a rightward swipe matches KaiHeiPageLeftState first,
            // then SlideState.
            if (currentHorizontalNormalizedPosition <= 0 && swipeDistance > 0) {
                _currentSlideType = SlideType.LeftSlideState;
            }

            if (currentHorizontalNormalizedPosition >= 0.99 && swipeDistance < 0) {
                _currentSlideType = SlideType.RightSlideStat;
            }

            if (currentHorizontalNormalizedPosition >= 0.97 && swipeDistance > 0) {
                _currentSlideType = SlideType.KaiHeiPageLeftState;
            }

            if (currentHorizontalNormalizedPosition > 0 && currentHorizontalNormalizedPosition < 1) {
                _currentSlideType = SlideType.SlideState;
            }

            if (System.Math.Abs(currentHorizontalNormalizedPosition - 1f) < 0.0001) {
                _currentSlideType = SlideType.SlideState;
            }


            switch (_currentSlideType) {
                case SlideType.NoState:
                    thisScrollRect.enabled = true;
                    anotherScrollRect.enabled = true;
                    break;
                case SlideType.SlideState:
                    anotherScrollRect.enabled = false;
                    thisScrollRect.enabled = true;
                    break;
                case SlideType.LeftSlideState:
                    thisScrollRect.enabled = false;
                    anotherScrollRect.enabled = true;
                    break;
                case SlideType.RightSlideStat:
                    anotherScrollRect.enabled = true;
                    thisScrollRect.enabled = false;
                    break;
                case SlideType.KaiHeiPageLeftState:
                    anotherScrollRect.enabled = false;
                    thisScrollRect.enabled = true;
                    break;
                case SlideType.VerticalSlide:
                    anotherScrollRect.enabled = false;
                    thisScrollRect.enabled = false;
                    break;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        // Restoring both flags keeps a ScrollRect that was disabled during this drag from staying
        // off for the next one.
        if (anotherScrollRect != null) {
            anotherScrollRect.OnEndDrag(eventData);
            anotherScrollRect.enabled = true;
            thisScrollRect.enabled = true;
        }

        // Resetting the state here, and swipeDistance below, starts each gesture from NoState with
        // zero travel.
        _currentSlideType = SlideType.NoState;
        Debugger.Log("Child Scroll View onEndDrag:" + pageView);
        if (pageView != null) {
            pageView.OnEndDrag(eventData);
        }

        swipeDistance = 0f; // 记录滑动距离
    }
}
