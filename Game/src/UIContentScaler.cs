/*
 * Zooms and pans a content RectTransform. Zoom adds to a scale read from the content at Start,
 * clamps it to scaleRange (x is the minimum, y the maximum) and applies it uniformly. Move shifts
 * the anchored position.
 */
using DG.Tweening;
using UnityEngine;

public class UIContentScaler : MonoBehaviour
{
    public UIMod uiMod;
    public RectTransform content;
    private RectTransform viewPort;
    public UIScrollView scrollView;
    private float scale;
    public Vector2 scaleRange = new Vector2(0.4f, 1f);
    public float scaleSpeed = 2f;

    public void Start()
    {
        scale = content.localScale.x;
    }

    public void Update()
    {
    }

    public void Zoom(float scaleDelta)
    {
        scale += scaleDelta;

        scale = Mathf.Clamp(scale, scaleRange.x, scaleRange.y);
        content.localScale = Vector3.one * scale;
    }

    public void Move(Vector2 moveDelta)
    {
        content.anchoredPosition = new Vector2(content.anchoredPosition.x + moveDelta.x, content.anchoredPosition.y + moveDelta.y);
    }
}
