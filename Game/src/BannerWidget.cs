/*
 * Runs a horizontal paging banner: a ScrollRect whose pages each take the widget's width, with one
 * Toggle per page. MoveToPage is the one place where the page changes; it sets a normalized target
 * that Update eases toward and turns on that page's toggle. A coroutine advances a page every
 * autoDragTime seconds and wraps to the first page. A drag stops the coroutine, chooses the next,
 * previous or current page, and then restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BannerWidget : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
    //移动速度
    private float speed = 4;
    
    //最小滑动距离
    private float minDragOffset = 0.06f;
    //图片自动滑动时间
    private float autoDragTime = 3;
    //切换位置坐标
    private List<float> posList = new List<float>();
    
    private ToggleGroup toggleGroup;

    private Toggle[] toggleArray;

    private ScrollRect rect;
    private bool isDrag = false;

    private float startTime = 0;

    //上一帧的位置
    private float startDragPosX = 0;

    private float rectContentTargetPosition;

    private int curIndex = 0;

    private System.Action action;

    private bool isInit = false;

    #region 组件

    private void Start() {
        toggleGroup = GetComponentInChildren<ToggleGroup>();
        toggleArray = toggleGroup.GetComponentsInChildren<Toggle>();
        rect = GetComponent<ScrollRect>();

        int ccount = rect.content.transform.childCount;

        // When the page and toggle counts differ, setup stops here, isInit stays false, and the
        // drag handlers ignore all input.
        if (ccount != toggleArray.Length) {
            return;
        }

        var rWid = GetComponent<RectTransform>().rect.width;
        float tszWid = rWid * rect.content.transform.childCount;

        rect.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tszWid);
        float tscrollWith = rect.content.rect.width - rWid;

        // Each page's normalized position is its left edge divided by the scrollable width: three
        // pages 400 wide give content 1200 wide, scrollable 800, and positions 0, 0.5 and 1.
        for (int i = 0; i < rect.content.transform.childCount; ++i) {
            var preX = tscrollWith > 0 ? rWid * i / tscrollWith : 0;
            posList.Add(preX);
        }

        //toggle赋次序
        for (int i = 0; i < toggleArray.Length; ++i) {
            var temp = toggleArray[i].gameObject.AddComponent<BannerToggleView>();
            temp.Init(i, MoveToPage);
        }

        isInit = true;
        MoveToPage(0);

        StartCoroutine(AutoDrag());
    }

    //自动滑动协程
    IEnumerator AutoDrag() {
        while (true) {
            yield return new WaitForSeconds(autoDragTime);
            if (curIndex < toggleArray.Length - 1) {
                MoveNext();
            }
            else {
                for (int i = 0; i < toggleArray.Length; ++i) {
                    toggleArray[i].isOn = false;
                }

                MoveToPage(0);
            }
        }
    }

    void Update() {
        if (!isDrag) {
            startTime += Time.deltaTime;
            // The lerp factor restarts at 0 after each page change and Mathf.Lerp clamps it at 1,
            // so with speed 4 the position reaches the target exactly once 0.25 seconds have
            // passed. While isDrag is true, the ScrollRect is left to the user.
            var tot = startTime * speed;
            rect.horizontalNormalizedPosition =
                Mathf.Lerp(rect.horizontalNormalizedPosition, rectContentTargetPosition, tot);
        }
    }

    #endregion

    #region 拖拽

    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData) {
        if (!isInit) return;
        isDrag = true;
        // Auto paging stops during a drag. OnEndDrag restarts it.
        StopAllCoroutines();

        startDragPosX = rect.horizontalNormalizedPosition;
    }

    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData) {
        if (!isInit) return;
        action?.Invoke();
        for (int i = 0; i < toggleArray.Length; ++i) {
            toggleArray[i].isOn = false;
        }

        var curPosX = rect.horizontalNormalizedPosition;
        var offsetPosX = curPosX - startDragPosX;
        offsetPosX = Mathf.Abs(offsetPosX);
        // Moves smaller than minDragOffset keep the page: going from 0.5 to 0.53 is 0.03 and snaps
        // back, while going from 0.5 to 0.6 selects the next page.
        if (offsetPosX < minDragOffset) {
            MoveToPage(curIndex);
        }
        else {
            if (startDragPosX <= curPosX) {
                MoveNext();
            }
            else {
                MovePre();
            }

            // No page beyond the end: snap back to the current page.
            if (isDrag) MoveToPage(curIndex);
        }

        StartCoroutine(AutoDrag());
    }

    #endregion

    public void MoveNext() {
        MoveToPage(curIndex + 1);
    }

    public void MovePre() {
        MoveToPage(curIndex - 1);
    }

    public void MoveToPage(int targetIndex) {
        if (targetIndex < 0 || targetIndex >= toggleArray.Length) {
            return;
        }

        // Clearing isDrag resumes easing in Update and also tells OnEndDrag that the move
        // succeeded. Out-of-range indices return early and leave isDrag unchanged.
        curIndex = targetIndex;
        isDrag = false;
        startTime = 0;
        rectContentTargetPosition = posList[curIndex];

        // When the toggle was off, turning it on raises its listener, which calls MoveToPage again
        // with the same index and reports the page to UIMod.
        toggleArray[curIndex].isOn = true;
    }

    public void SetDragAction(System.Action a) {
        action = a;
    }
    
    public void SetSliderTime(float time = 3)
    {
        autoDragTime = time;
    }

    public class BannerToggleView : MonoBehaviour {
        public void Init(int index, System.Action<int> action) {
            var tog = this.GetComponent<Toggle>();
            if (tog == null) return;
            // Only the switch to on matters. The page index is reported to the nearest UIMod
            // ancestor, together with the nearest UIScrollView's controlID, and only when both
            // exist.
            tog.onValueChanged.AddListener((isOn) => {
                if (isOn) {
                    action?.Invoke(index);
                    var temp = transform.GetComponentInParent<UIMod>();
                    var scrollView = transform.GetComponentInParent<UIScrollView>();
                    if (temp != null && scrollView!=null) {
                        temp?.OnEvent((int) BannerEventCode.EBC_Tog, scrollView.controlID, new object[] {index});
                    }
                }
            });
        }
    }
}
