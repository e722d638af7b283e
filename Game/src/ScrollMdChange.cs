/*
 * On each scroll change of scrollRect, walks items and measures each one's horizontal offset from
 * the view as a fraction of the view width, the same measure ArcContent uses. ResetItems registers
 * the listener and rebuilds the content layout; items starts empty and ResetItems clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class ScrollMdChange : MonoBehaviour
{
    public ScrollRect scrollRect;
    private float _HWidth;
    private RectTransform viewRect;
    public List<RectTransform> items;

    private void Awake()
    {
        items = new List<RectTransform>();
        viewRect = scrollRect.GetComponent<RectTransform>();
        _HWidth = viewRect.rect.width;
    }
    private void OnValueChanged(Vector2 delta)
    {
        Adjust();
    }
    public void ResetItems()
    {
        items.Clear();
        scrollRect.onValueChanged.AddListener(OnValueChanged);
        items.Clear();
        LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRect.content);
    }
    private void Adjust()
    {
        // The width is re-read on each call so a resized view still gives correct fractions. For
        // example, an item 50 units off centre in a 200-wide view gives 0.25.
        _HWidth = viewRect.rect.width;
        var count = items.Count;
        for (var i = 0; i < count; i++)
        {

            var item = items[i];
            var child = item.GetChild(0) as RectTransform;

            //计算距离  
            float px = scrollRect.transform.InverseTransformPoint(item.position).x - scrollRect.transform.localPosition.x;
            float dels = px / _HWidth;

            //经过中心时放大item  
            float deltaXAbs = Mathf.Abs(dels);
            if (deltaXAbs <= 0.01f)
            {

            }
        }
    }
}
