/*
 * Lays out the children of a UIScrollView's content along an arc. On every scroll change, each
 * item's first child is raised or lowered, scaled down and pushed sideways according to how far
 * the item sits from the view centre. The item that reaches the centre is reported as the current
 * page. ResetItems must run before any scrolling, because it collects the items and registers the
 * listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class ArcContent : MonoBehaviour
{
    public UIScrollView scrollView;
    public float arc = -400f;
     public float spaceFactor = 55f;
    public float scaleFactor = 1f;
    public float yFactor = 20f;

    private float _scrollViewWidth;

    //item数量  
    private List<RectTransform> _itemList;
    private void Awake()
    {
        // This width is cached once, and every offset in Adjust is divided by it.
        _scrollViewWidth = (scrollView.transform as RectTransform).rect.width;
    }
    private void OnValueChanged(Vector2 delta)
    {
        Adjust();
    }
    public void ResetItems()
    {
        _itemList = new List<RectTransform>();

        for (var i = 0; i < scrollView.content.childCount; i++)
        {
            _itemList.Add(scrollView.content.GetChild(i).transform as RectTransform);
        }

        scrollView.onValueChanged.AddListener(OnValueChanged);
        LayoutRebuilder.ForceRebuildLayoutImmediate(scrollView.content);
        Adjust();
        LayoutRebuilder.ForceRebuildLayoutImmediate(scrollView.content);
        Adjust();
    }
    private void Adjust()
    {
        int itemCount = _itemList.Count;
        for (var i = 0; i < itemCount; i++)
        {
            RectTransform item = _itemList[i];
            RectTransform child = item.GetChild(0).transform as RectTransform;

            //计算距离  
            float px = scrollView.transform.InverseTransformPoint(item.position).x - scrollView.transform.localPosition.x;
            float deltaX = px / _scrollViewWidth;

            //经过中心时放大item  
            float deltaXAbs = Mathf.Abs(deltaX);
            // An item within 1% of the width counts as centred and raises OnPageChange with its
            // index.
            if (deltaXAbs <= 0.01f)
            {
                scrollView.uiMod.OnEvent(BaseEnumUI.OnPageChange, scrollView.controlID, i);
            }
            
            float py = arc * deltaX * deltaX;

            //调整Item位置  
            child.localPosition = new Vector3(child.localPosition.x, py+ (1- Mathf.Abs(deltaX))* yFactor, child.localPosition.z);

            float scale = 1 - Mathf.Abs(deltaX) * scaleFactor;
            child.localScale = new Vector3(scale, scale, 1.0f);

            // Continuing the example, the padding is 0.75 * 55 = 41.25, applied on the side given
            // by the sign of deltaX. Items within 10% of centre get no padding.
            float paddingX = Mathf.Abs(deltaX) >= 0.1f ? (1 - Mathf.Abs(deltaX)) * spaceFactor : 0;
            float w = deltaX > 0 ? 1 : -1;
            child.localPosition = new Vector2(w * paddingX, child.localPosition.y);

        }
    }
}
