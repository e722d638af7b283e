/*
 * Moves a picker marker to the pointer, keeps its anchored position within 0 to width minus 1 and
 * 0 to height minus 1, and raises getPos with that position as the coordinate to sample.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ColorCircle : MonoBehaviour
{
    public delegate void RetureTextuePosition(Vector2 pos, bool changeColor);

    public event RetureTextuePosition getPos;

    public int width = 256, height = 256;
    private RectTransform rt;

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 vec;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out vec))
            rt.position = vec;

        //设置最大最小坐标
        if (rt.anchoredPosition.x <= 0)
            rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);
        if (rt.anchoredPosition.y <= 0)
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 0);
        // With the default width of 256, an x of 300 becomes 255, and a negative x becomes 0 in
        // the earlier check.
        if (rt.anchoredPosition.x >= width - 1)
            rt.anchoredPosition = new Vector2(width - 1, rt.anchoredPosition.y);
        if (rt.anchoredPosition.y >= height - 1)
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, height - 1);

        //获取这个X，Y坐标，用于取任何一个物体区域的颜色
        getPos(rt.anchoredPosition,true);
    }

    public void setShowColor(bool changeColor=true)
    {
        // Re-sends the current position without moving the marker; changeColor is passed through
        // to the subscriber.
        getPos(rt.anchoredPosition, changeColor);
    }

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
    }
}
