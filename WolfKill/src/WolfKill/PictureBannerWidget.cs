/*
 * Paged horizontal banner with one toggle per page. Start sizes the content to one viewport width
 * per child and precomputes each page's normalized scroll position. It also attaches a
 * BannerToggleView to each toggle, so switching a toggle on moves to that page and raises event
 * 160 on the parent UIMod. Update eases the scroll position toward the current page's target
 * whenever no drag is in progress. Drags are forwarded to an optional outer ScrollRect and, on
 * release, step one page in the drag's direction. SetSliderTime starts an auto-advance loop that
 * wraps from the last page to the first and pauses while dragging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WolfKill
{
    public class PictureBannerWidget : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>The page change event a toggle raises, from the banner's scroll view (its default control id).</summary>
        public const int EvtMsg = 160;
        public const int EvtCid_SelectIndexChange = 0;

        /// <summary>
        /// Added at runtime to each toggle. Only an on transition acts, so turning a toggle off
        /// raises nothing.
        /// </summary>
        public class BannerToggleView : MonoBehaviour
        {
            public void Init(int index, Action<int> action)
            {
                var toggle = GetComponent<Toggle>();
                if (toggle == null) return;

                toggle.onValueChanged.AddListener(delegate(bool tog)
                {
                    if (tog)
                    {
                        action?.Invoke(index);
                        ///增加 页签奖励领取刷新
                        UIMod uiMod = transform.GetComponentInParent<UIMod>();
                        UIScrollView scrollView = transform.GetComponentInParent<UIScrollView>();
                        if (uiMod != null && scrollView != null)
                        {
                            // The event carries the page index as its single payload item. It is
                            // sent only when both a UIMod and a UIScrollView are found above the
                            // toggle.
                            uiMod.OnEvent(160, scrollView.controlID, new object[] {index});
                        }
                    }
                });
            }
        }

        public ScrollRect scrollRect;

        private ToggleGroup toggleGroup;

        //所有的点点的Toggle
        private Toggle[] toggleArray;

        //拿到滑动视图的ScrollRect脚本
        private ScrollRect rect;

        /// <summary>
        /// Rate of the Lerp factor: t = elapsed × 4 reaches 1 after 0.25 seconds, at which point
        /// the position lands exactly on the target.
        /// </summary>
        private float speed = 4f;
        /// <summary>
        /// A drag that moves the normalized position less than this counts as a tap and keeps the
        /// current page.
        /// </summary>
        private float minDragOffset = 0.01f;
        private float autoDragTime = 3;

        //定义一个鼠标开始拖拽的坐标
        private float startDragPosX;

        //定义一个接收目标位置的坐标
        private float rectContentTargetPosition;

        //定义一个比较是否再拖拽的条件
        private bool isDrag = false;

        //定义一个开始时间，用于Lerp()插值方法的使用
        private float startTime;

        //定义一个规定间距位置的集合
        private List<float> posList = new List<float>();

        //当前是视图中的第几图片的索引
        private int curIndex = 0;

        //是否能拖拽
        public bool isCanDrag = true;

        private bool isInit = false; //是否初始化好

        private Action action; //拖动结束回调

        private bool isAuto;

        // Use this for initialization.
        private void Start()
        {
            //获取组件信息
            toggleGroup = GetComponentInChildren<ToggleGroup>();
            toggleArray = toggleGroup.GetComponentsInChildren<Toggle>();
            rect = GetComponent<ScrollRect>();
            //判断是否初始化滑动视图摆放的图片个数与toggle挂载的图片个数相等
            if (rect.content.transform.childCount != toggleArray.Length)
            {
                // Each content child must have a matching toggle. On a mismatch isInit stays
                // false, so the drag handlers return early.
                Debugger.LogError("DragToggleScrollView init failed! toggle count not equal image count");
                return;
            }

            float width = GetComponent<RectTransform>().rect.width;
            var conWidth = width * rect.content.transform.childCount;
            rect.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, conWidth);
            float dis = rect.content.rect.width - width;
            for (int i = 0; i < rect.content.transform.childCount; i++)
            {
                // With n pages of width w the content is n×w wide, so page i sits at i/(n-1);
                // three pages give 0, 0.5 and 1. A single page gives 0, since dis is 0.
                posList.Add(dis > 0 ? width * i / dis : 0f);
            }

            //循环遍历
            for (int i = 0; i < toggleArray.Length; i++)
            {
                toggleArray[i].gameObject.AddComponent<BannerToggleView>().Init(i, MoveToPage);
            }

            isInit = true;
            // Sets page 0's toggle on, which through BannerToggleView calls MoveToPage(0) again
            // and raises the page event.
            MoveToPage(0);
        }

        private IEnumerator AutoDrag()
        {
            while (true)
            {
                yield return new WaitForSeconds(autoDragTime);
                // At the last page every toggle is switched off first, so that turning page 0 on
                // registers as a change and fires its listener.
                if (curIndex >= toggleArray.Length - 1)
                {
                    for (int i = 0; i < toggleArray.Length; i++)
                    {
                        toggleArray[i].isOn = false;
                    }

                    MoveToPage(0);
                    continue;
                }

                MoveNext();
            }
        }

        // Update is called once per frame
        private void Update()
        {
            if (!isDrag)
            {
                startTime += Time.deltaTime;
                float t = startTime * speed;
                // Because a is the current position each frame, the motion eases out. Because t is
                // clamped to 1, the last step snaps to the target.
                rect.horizontalNormalizedPosition =
                    Lerp(rect.horizontalNormalizedPosition, rectContentTargetPosition, t);
            }
        }

        public float Clamp01(float value)
        {
            if (value < 0)
                return 0;
            return value > 1 ? 1 : value;
        }

        public float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        //拖拽开始时的回调方法
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!isInit) return;

            if (scrollRect != null)
            {
                scrollRect.OnBeginDrag(eventData);
            }

            // Forwarding to the outer ScrollRect above happens even when paging by drag is
            // disabled.
            if (!isCanDrag) return;

            //改变一下条件
            isDrag = true;
            //在拖拽开始时关闭所有的协程任务
            StopAllCoroutines();
            // Records the start position used to pick the direction. The auto-advance loop was
            // stopped just above, and OnEndDrag restarts it when isAuto is set.
            startDragPosX = rect.horizontalNormalizedPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (scrollRect != null)
            {
                scrollRect.OnDrag(eventData);
            }
        }

        //拖拽结束时的回调方法
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!isInit) return;

            if (scrollRect != null)
            {
                scrollRect.OnEndDrag(eventData);
            }

            if (!isCanDrag) return;

            action?.Invoke();
            // All toggles are cleared so the page chosen below registers as a change when its
            // toggle is set on. This raises the page event even when the page stays the same.
            for (int i = 0; i < toggleArray.Length; i++)
            {
                toggleArray[i].isOn = false;
            }

            float endPosX = rect.horizontalNormalizedPosition;
            if (Math.Abs(endPosX - startDragPosX) < minDragOffset)
            {
                MoveToPage(curIndex);
                if (isAuto) StartCoroutine(AutoDrag());
                return;
            }

            // A larger end position means the content moved toward later pages, so step forward;
            // otherwise step back.
            if (startDragPosX <= endPosX)
            {
                MoveNext();
            }
            else
            {
                MovePre();
            }

            // No page beyond the end: snap back to the current page.
            if (isDrag) MoveToPage(curIndex);

            if (isAuto) StartCoroutine(AutoDrag());
        }

        public void MoveNext()
        {
            MoveToPage(curIndex + 1);
        }

        public void MovePre()
        {
            MoveToPage(curIndex - 1);
        }

        public void MoveToPage(int targetIndex)
        {
            // Out-of-range targets are ignored and leave curIndex, isDrag and the target
            // untouched.
            if (targetIndex < 0 || targetIndex >= toggleArray.Length) return;
            curIndex = targetIndex;

            //改变拖动判断条件
            isDrag = false;
            //改变插值插值运算需要的参数
            startTime = 0;
            rectContentTargetPosition = posList[curIndex];
            // Setting the toggle on also runs its BannerToggleView listener when the value
            // changes, and that listener calls back into MoveToPage with the same index.
            toggleArray[curIndex].isOn = true;
        }

        public void SetDragAction(Action a)
        {
            action = a;
        }

        /// <summary>
        /// Turns on auto-advance and starts its loop. The interval is read on every wait, so a
        /// later call also changes the period of a loop that is already running.
        /// </summary>
        public void SetSliderTime(float time = 3)
        {
            autoDragTime = time;
            isAuto = true;
            StartCoroutine(AutoDrag());
        }
    }
}
