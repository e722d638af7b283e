/*
 * Pinch-to-zoom for a scroll view's content: each frame Update runs TouchPad, which watches for
 * exactly two touches and turns the change in finger spread into a uniform scale step that
 * ScaleScrollView applies. While a pinch is moving, the UIScrollView component is disabled so the
 * same gesture does not also pan the content. It is enabled again only once every finger has
 * lifted.
 */
using UnityEngine;

public class UIScrollViewScaler : MonoBehaviour
{
    public int      controlID = 0;
    public UIMod    uiMod;
    public UIScrollView scrollView;
    
    //放大倍数
    public float scaleFactor = 1.0f;
    /// <summary>
    /// Bounds for the content scale; ScaleScrollView compares only the x component and snaps all
    /// three axes to whichever bound is crossed.
    /// </summary>
    public float _zoomLower = 0;
    public float _zoomUpper = 2;
    // 缩放时判断是否移动
    private bool _isMove = false;
    
    private void Start()
    {
        if (scrollView == null)
            scrollView = this.GetComponent<UIScrollView>();
    }

    private void Update()
    {
        TouchPad();
    }

    private float _mouseScrollValue = 0;

    // 前提已经判断过在滚动框的可视范围内
    private void MouseOpration()
    {
        float value = Input.GetAxis("Mouse ScrollWheel") * 100;
        _contantPos = scrollView.content.localPosition;
        if (value != 0)
        {
            ScaleScrollView(value * 200);
        }
        else
        {
            // 做出滑动操作之后第一次为-0 要清零
            if (_mouseScrollValue != 0 && value == 0)
            {
                ScaleScrollView(0);
            }
            else
                ScaleScrollView(0);
        }

        _mouseScrollValue = value;
    }

    private Vector2 _OldPosition1;
    private Vector2 _OldPosition2;
    private Vector2 _contantPos;

    private void TouchPad()
    {
        // With one touch, or three or more, nothing here changes, so a scroll view disabled by a
        // pinch stays disabled until all fingers are up.
        if (Input.touchCount == 2)//多少个手指触碰
        {
            //手指缩放
            if (!_isMove)//移动前
            {
                // Until movement starts, the baseline is read again every frame; once moving, it
                // carries over from the previous frame, so each step measures only the last
                // frame's change.
                _OldPosition1 = Input.GetTouch(0).position;
                _OldPosition2 = Input.GetTouch(1).position;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                _isMove = true;
                scrollView.enabled = false;
        
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;
                float dis1 = Vector3.Distance(_OldPosition1, _OldPosition2);
                float dis2 = Vector3.Distance(tempPosition1, tempPosition2);
                
                // Positive when the fingers spread apart and negative when they pinch in; e.g.
                // fingers 200 px apart last frame and 230 px apart now give 30.
                float dis = dis2 - dis1;
                _OldPosition1 = tempPosition1;
                _OldPosition2 = tempPosition2;

                _contantPos = scrollView.content.localPosition;
                ScaleScrollView(dis);
            }
            else
            {
                _isMove = false;
            }
        }
        else if (Input.touchCount == 0)
        {
            scrollView.enabled = true;
        }
    }
    
    /// <summary>
    /// 缩放
    /// </summary>
    /// <param name="value"></param>
    private void ScaleScrollView(float value)
    {
        // The position captured just before scaling is written back, so the content keeps that
        // position while it is scaled.
        scrollView.content.localPosition = _contantPos;
        // Adds value*scaleFactor to every axis: from scale 1 with scaleFactor 0.01, a 30 px spread
        // gives 1.3; with the default factor of 1, the same spread reaches 31 and is clamped to
        // _zoomUpper.
        scrollView.content.localScale = scrollView.content.localScale + new Vector3(value * scaleFactor, value * scaleFactor, value * scaleFactor);
        if (scrollView.content.localScale.x > _zoomUpper)
        {
            scrollView.content.localScale = new Vector3(_zoomUpper, _zoomUpper, _zoomUpper);
        }
        else if (scrollView.content.localScale.x < _zoomLower)
        {
            scrollView.content.localScale = new Vector3(_zoomLower, _zoomLower, _zoomLower);
        }
    }
}
