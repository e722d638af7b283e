/*
 * Keeps a horizontal strip of page toggles inside a ScrollRect scrolled to a chosen toggle. It
 * shows left and right red markers when any toggle hidden past that edge has its red flag set.
 * Awake pins the content to the top-left corner and measures the first child, a hidden template,
 * for the per-toggle size. SetToggleList stores the items and computes the full content width; it
 * must run before ShowIndex or any scroll, since both use that width and list. ShowIndex moves the
 * content, and every scroll change recounts the hidden toggles on each side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class TogglePageController : MonoBehaviour
    {
        private ScrollRect scrollRect;
        private HorizontalLayoutGroup layoutGroup;
        private RectTransform content;

        private RectTransform toggle;
        private float toggleWidth;
        private float toggleHeight;

        private float maxWidth; //scrollRect宽度
        private float contentWidth;


        private List<TogglePageItem> toggleList = new List<TogglePageItem>();

        public GameObject leftRed;
        private int leftCount;

        public GameObject rightRed;
        private int rightCount;


        private void Awake()
        {
            scrollRect = transform.GetComponent<ScrollRect>();

            scrollRect.onValueChanged.AddListener((Vector2 delta) =>
            {
                //刷新Toggle红点状态
                RefreshRed();
            });

            maxWidth = scrollRect.transform.GetComponent<RectTransform>().rect.width;

            content = scrollRect.content;
            // With a top-left anchor and pivot, anchoredPosition.x is 0 at the left end and grows
            // negative as the strip scrolls right; ShowIndex and RefreshRed rely on this.
            content.anchorMin = new Vector2(0f, 1f);
            content.anchorMax = new Vector2(0f, 1f);
            content.pivot = new Vector2(0f, 1f);

            layoutGroup = content.GetComponent<HorizontalLayoutGroup>();

            // Every toggle is treated as this template's width and height in the position math.
            toggle = content.GetChild(0).GetComponent<RectTransform>();
            toggle.gameObject.SetActive(false);

            toggleWidth = toggle.rect.width;
            toggleHeight = toggle.rect.height;
        }

        public void SetToggleList(List<TogglePageItem> toggleList)
        {
            this.toggleList = toggleList;

            // Example: padding 10 and 10, toggle width 100, spacing 20 and five toggles give 10 +
            // 10 + 500 + 80 = 600.
            contentWidth = layoutGroup.padding.left + layoutGroup.padding.right
                                                    + toggleWidth * toggleList.Count +
                                                    layoutGroup.spacing * (toggleList.Count - 1);
        }

        public void ShowIndex(int index)
        {
            // The index is clamped to the list. An empty list clamps it to -1 and then to 0.
            if (index > toggleList.Count - 1)
            {
                index = toggleList.Count - 1;
            }

            if (index < 0)
            {
                index = 0;
            }

            // Example with the widths above and a 300 viewport: index 2 gives -(120×2) - 10 =
            // -250, which is inside the range. Index 4 gives -490, clamped to 300 - 600 = -300, so
            // the strip never scrolls past its right end, and no position above 0 is used.
            float pos = -((toggleWidth + layoutGroup.spacing) * index) -
                        (index == 0 ? 0 : layoutGroup.padding.left);
            content.anchoredPosition = new Vector2(Mathf.Min(0f, Mathf.Max(pos, maxWidth - contentWidth)), 0f);
            
            //page切换时，需要刷新红点
            RefreshRed();
        }

        /// <summary>
        /// 刷新禁用Toggle的红点状态（隐藏时）
        /// </summary>
        public void UpdateRed()
        {
            // Rechecks the red flags using the hidden counts from the last RefreshRed, for when
            // flags change without scrolling. Before any count changes, both counts are 0 and both
            // markers are hidden.
            bool isShow = false;
            for (int i = 0; i < leftCount; i++)
            {
                if (toggleList[i].isRed)
                {
                    isShow = true;
                    break;
                }
            }

            leftRed.SetActive(isShow);

            isShow = false;
            // Walks the last rightCount toggles, starting from the end of the list.
            for (int i = toggleList.Count - 1; i > toggleList.Count - 1 - rightCount; i--)
            {
                if (toggleList[i].isRed)
                {
                    isShow = true;
                    break;
                }
            }

            rightRed.SetActive(isShow);
        }

        /// <summary>
        /// 刷新Toggle红点状态
        /// </summary>
        private void RefreshRed()
        {
            // Scroll offset as a positive distance from the left end.
            float pos = Mathf.Abs(content.anchoredPosition.x);

            //计算在左侧隐藏的个数
            int lCount = Mathf.Max(0, (int) Mathf.Floor((pos - layoutGroup.padding.left + layoutGroup.spacing) /
                                                        (toggleWidth + layoutGroup.spacing)));
            // Example: offset 250 with padding 10, spacing 20 and width 100 gives floor(260 / 120)
            // = 2 toggles hidden on the left. The marker is recomputed only when the count
            // changes, so a flag change without scrolling needs UpdateRed.
            if (leftCount != lCount)
            {
                leftCount = lCount;

                bool isShow = false;
                for (int i = 0; i < leftCount; i++)
                {
                    if (toggleList[i].isRed)
                    {
                        isShow = true;
                        break;
                    }
                }

                leftRed.SetActive(isShow);
            }

            //计算在右侧隐藏的个数
            var show = contentWidth - maxWidth - pos;
            // Example: width 600, viewport 300 and offset 250 leave 50 beyond the right edge, and
            // ceil((50 - 10) / 120) = 1 toggle counts as hidden. Partly hidden toggles count on
            // this side, while the left side counts only whole ones.
            int rCount = Mathf.Max(0, (int) Mathf.Ceil((show - layoutGroup.padding.right) /
                                                       (toggleWidth + layoutGroup.spacing)));
            if (rightCount != rCount)
            {
                rightCount = rCount;

                bool isShow = false;
                for (int i = toggleList.Count - 1; i > toggleList.Count - 1 - rightCount; i--)
                {
                    if (toggleList[i].isRed)
                    {
                        isShow = true;
                        break;
                    }
                }

                rightRed.SetActive(isShow);
            }
        }
    }
}
