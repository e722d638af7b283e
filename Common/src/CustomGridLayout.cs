/*
 * Arranges the active children of this RectTransform left to right, wrapping to a new row when the
 * next child would pass the container's width, and sets the container's height to the total height
 * of all rows. AdjustLayout measures each child after a forced layout rebuild, places it with a
 * top-left pivot, and centers every finished row vertically within that row's tallest child. It
 * returns the container's resulting rect size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomGridLayout : MonoBehaviour
{
    public float spacingX = 10.0f; // 水平间距
    public float spacingY = 10.0f; // 垂直间距

    private float maxWidth; // 每行最大宽度
    private RectTransform containerTransform; // 容器的RectTransform

    public Vector2 AdjustLayout()
    {
        containerTransform = transform.rectTransform();
        // The parent is rebuilt first so the container width read below is current; each child is
        // rebuilt before it is measured for the same reason.
        LayoutRebuilder.ForceRebuildLayoutImmediate(containerTransform.parent.rectTransform());

        maxWidth = containerTransform.rect.size.x; // 获取容器的宽度

        float x = 0;
        float y = 0;
        float lineMaxY = 0;
        float contentHeight = 0;

        List<RectTransform> all = new List<RectTransform>();
        foreach (Transform child in transform)
        {
            // Every child must have a RectTransform, or this cast throws.
            all.Add((RectTransform)child);
        }


        List<RectTransform> singleLine = new List<RectTransform>();
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].gameObject.activeSelf == false) continue;
            RectTransform rt = all[i];
            rt.pivot = new Vector2(0f, 1f);


            LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
            float w = rt.rect.width;
            float h = rt.rect.height;

            // Wrapping happens before the child is placed, so the child that does not fit starts
            // the next row at x = 0.
            if (x + w > maxWidth)
            {
                for (int j = 0; j < singleLine.Count; j++)
                {
                    // A row is finished only when the next child wraps or the loop ends, because
                    // lineMaxY is not known before then. Example: a child 40 high was placed 20
                    // above y; in a row 60 high it moves down 30, so its top is 10 below the row's
                    // top and it sits centered.
                    singleLine[j].anchoredPosition -= new Vector2(0, lineMaxY * 0.5f);
                }

                x = 0;
                y -= lineMaxY + spacingY;
                singleLine.Clear();
                // Each wrapped row adds its height plus spacingY, and the last row adds only its
                // height. Example: rows 60 and 40 high with spacingY 10 give a height of 110.
                contentHeight += lineMaxY + spacingY;
                lineMaxY = 0;
            }

            rt.anchoredPosition = new Vector2(x, y + h * 0.5f);
            lineMaxY = Mathf.Max(lineMaxY, h);
            x += w + spacingX;

            singleLine.Add(all[i]);
        }

        if (singleLine.Count > 0)
        {
            for (int j = 0; j < singleLine.Count; j++)
            {
                singleLine[j].anchoredPosition -= new Vector2(0, lineMaxY * 0.5f);
            }
            singleLine.Clear();
            contentHeight += lineMaxY;
        }


        //同步数据
        containerTransform.sizeDelta = new Vector2(containerTransform.sizeDelta.x, contentHeight); // 设置容器的高度
        return containerTransform.rect.size;
    }
}
