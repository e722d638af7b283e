/*
 * Extension helpers: one finds a RectTransform's top-left corner in anchored coordinates, and the
 * other returns a GameObject's component, adding one when it is absent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class UIExtends
{
    //UI轴心，坐标，尺寸概述：
    //   UI坐标原点(anchoredPosition)不一定是左下角，也可能是左上角、右上角等，
    //   具体位置要看轴心(pivot)。轴心位于中心是(0.5,0.5)，位于左下角为(0,0)，依次类推。
    //   无论轴心在任何位置，尺寸(sizeDelta)描述的都是当前区域。
    //   如果开启stretch，因为anchor为(0,0)-(1,1)，所以相当于左下到右上始终撑满UI。
    
    //获取UI左上角坐标
    public static Vector2 GetTopLeftPosition(this RectTransform rectTransform)
    {
        //UI中心点相对于父容器的坐标
        Vector2 anchoredPosition = rectTransform.anchoredPosition;
        //UI的长宽，以中心为起点进行描述
        Vector2 sizeDelta = rectTransform.sizeDelta;
        //轴心，决定了UI的中心点（坐标原点），分中心、左下、左上等
        Vector2 pivot = rectTransform.pivot;
        //X：UI中心点坐标减去x轴心占的距离
        float topLeftX = anchoredPosition.x - pivot.x * sizeDelta.x;
        //Y：UI中心点坐标加上（1-y）的距离
        float topLeftY = anchoredPosition.y + (1 - pivot.y) * sizeDelta.y;
        
        // Example: pivot (0.5, 0.5), sizeDelta (200, 100) and anchoredPosition (10, 20) give (−90,
        // 70). sizeDelta equals the rect's real size only when anchorMin and anchorMax coincide.
        return new Vector2(topLeftX, topLeftY);
    }
    
    public static T TryGetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            // Adds a new component only when GetComponent finds none. Unity's null check also
            // treats a destroyed component as missing.
            component = gameObject.AddComponent<T>();
        }
        return component;
    }
}
