/*
 * Eases a UIScrollView's horizontal position toward a target over several frames; starting a new
 * animation stops the previous one, so only one runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KaiHeiTabScrollViewAnimation : MonoBehaviour
{
     private Coroutine _scrollCoroutine; // 用于保存协程对象

    public void PlayScrollAnimation(float endPos,float speed)
    {
        // 如果当前协程正在运行，先停止它
        if (_scrollCoroutine != null)
        {
            StopCoroutine(_scrollCoroutine);
        }

        // 启动平滑滚动协程
        _scrollCoroutine = StartCoroutine(SmoothScroll( endPos, speed));
    }

    private IEnumerator SmoothScroll( float endPos, float scrollSpeed)
    {
        if (_uiScrollView != null)
        {
            yield return null; // 等待一帧，确保视图已更新
            Debugger.Log("uiScrollView.horizontalNormalizedPosition:" + _uiScrollView.horizontalNormalizedPosition+"end pos:"+endPos);
            // Each frame covers a share of the remaining gap equal to deltaTime times speed (about
            // a sixth at 60 fps with speed 10), so it slows near the end and stops within 0.01 of
            // the target.
            while (Mathf.Abs(_uiScrollView.horizontalNormalizedPosition - endPos) > 0.01f)
            {
                var pos=Mathf.Lerp(_uiScrollView.horizontalNormalizedPosition, endPos, Time.deltaTime * scrollSpeed);
                _uiScrollView.horizontalNormalizedPosition = pos; // 移动滚动条到初始位置
                if (_uiScrollView.horizontalNormalizedPosition > 1)
                {
                    StopCoroutine(_scrollCoroutine); 
                }
                yield return null; // 等待下一帧
            }
        }
    }
    

    private  UIScrollView _uiScrollView;
    
    void Awake()
    {
        _uiScrollView = transform.GetComponent<UIScrollView>();
    }
}
