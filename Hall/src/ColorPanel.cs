using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The colour picker's square (beside Game's ColorCircle, its handle): SetColorPanel paints it in
/// the colour the hue slider gives, and a press on it calls onPointerDown.
/// </summary>
public class ColorPanel : MonoBehaviour, IPointerDownHandler
{
    public Action onPointerDown;

    public void SetColorPanel(Color color)
    {
        var graphic = GetComponent<Graphic>();
        if (graphic != null) graphic.color = color;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        onPointerDown?.Invoke();
    }
}

/// <summary>
/// The colour picker's hue bar: a slider value from 0 to 1 runs once round the colour wheel, at
/// full saturation and brightness.
/// </summary>
public class ColorRGB : MonoBehaviour
{
    public Color GetColorBySliderValue(float value)
    {
        return Color.HSVToRGB(Mathf.Clamp01(value), 1f, 1f);
    }
}
