/*
 * Scrolls text, with an optional leading image, leftward across its container as a repeating
 * marquee. Start records the anchored position and the container width from sizeDelta. It then
 * measures image width plus spacing plus the text's preferred width and starts the scroll
 * coroutine; ResetText repeats the measuring and restarting after changing the content. Short
 * content can stay still when scrollForShort is false. The coroutine moves the rect at scrollSpeed
 * units per second toward a point shifted left by the total width plus resetPositionOffset. It
 * optionally waits scrollDelayMS before each pass, then jumps back and repeats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WkUIRollingText : MonoBehaviour
{
	public UIImage imageComponent;
	public Text textComponent;
	public UITextMeshPro tmpComponent;
    public float scrollSpeed = 100f;
    public float resetPositionOffset = 10f;
    public float spacing = 10;
    
    public bool scrollForShort = true;
    public bool scrollFromInitPos = false;
    public int scrollDelayMS = 0;

    private RectTransform rectTransform;
    private float conentWidth;
    private float totalWidth = 0;
    private Vector3 initialPosition;
    private Coroutine scrollCoroutine;
    /// <summary>
    /// True after Start or ResetText, so the first pass begins at initialPosition. The coroutine
    /// clears it, so later passes start at the container's right edge unless scrollFromInitPos is
    /// set.
    /// </summary>
    private bool isReset = true;
    private float imageWidth;
    private float realSpacing;

	void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        initialPosition = rectTransform.anchoredPosition;
        isReset = true;
        conentWidth = rectTransform.sizeDelta.x;
        CalculateTotalWidth();
        StartScrolling();
    }
    // 计算文本总宽度
	private void CalculateTotalWidth()
    {
        imageWidth = 0;
        realSpacing = 0;
        if (imageComponent != null && imageComponent.gameObject.activeSelf)
        {
            imageWidth = imageComponent.rectTransform.rect.width;
            // Spacing counts only when the image is visible, so hiding the image removes both its
            // width and the gap.
            realSpacing = spacing;
        }
        float textWidth = 0;
        if (textComponent != null)
        {
	        textWidth = textComponent.preferredWidth;
        }
        else if (tmpComponent != null)
        {
	        textWidth = tmpComponent.preferredWidth;
        }
        totalWidth = imageWidth + realSpacing + textWidth;
    }

    // 开始滚动
    private void StartScrolling()
    {
        // Stops any running pass so two coroutines never move the rect at once.
        if (scrollCoroutine != null)
        {
            StopCoroutine(scrollCoroutine);
        }

        // 如果不需要滚动，直接设置到显示开始位置
        if (!scrollForShort && totalWidth <= conentWidth)
        {
            // Content that fits and should not scroll is placed just after the image and gap.
            var position = initialPosition;
            position.x += imageWidth;
            position.x += realSpacing;
            rectTransform.anchoredPosition = position;
            isReset = false;
            return;
        }
        scrollCoroutine = StartCoroutine(ScrollText());
    }

    // 滚动协程
	private IEnumerator ScrollText()
	{
        if (rectTransform == null)
        {
            yield return null;
        }

        Vector3 startPosition;
        if (scrollFromInitPos)
        {
            startPosition = initialPosition;
            startPosition.x += imageWidth;
            startPosition.x += realSpacing;
        }
        else
        {
	        // 计算起始位置（从容器右侧显示开始）
	        startPosition = isReset 
	            ? initialPosition 
	            : new Vector3(conentWidth, rectTransform.anchoredPosition.y);
            startPosition.x += imageWidth;
            startPosition.x += realSpacing;
        }
        // 计算结束位置（需要移动的绝对距离）
        Vector3 endPosition = startPosition - new Vector3(totalWidth + resetPositionOffset, 0, 0);
        rectTransform.anchoredPosition = startPosition;
        isReset = false;
        while(true)
        {
	        // With the numbers above this is 260, so at speed 100 each pass takes 2.6 seconds.
	        float journeyLength = Vector3.Distance(startPosition, endPosition);
	        if (scrollDelayMS > 0)
	        {
		        yield return new WaitForSeconds(scrollDelayMS / 1000f);
	        }

            // 移动循环（手动插值避免Lerp精度问题）
            float startTime = Time.time;
            // Stops within 0.1 of the end; Vector3.Lerp clamps fractions above 1, so the last
            // frame lands on the end point.
            while (Vector3.Distance(rectTransform.anchoredPosition, endPosition) > 0.1f)
            {
                float distCovered = (Time.time - startTime) * scrollSpeed;
                float fractionOfJourney = distCovered / journeyLength;
                rectTransform.anchoredPosition = Vector3.Lerp(
                    startPosition, 
                    endPosition, 
                    fractionOfJourney
                );
                yield return null;
            }
            
            if (scrollFromInitPos)
            {
                startPosition = initialPosition;
                startPosition.x += imageWidth;
                startPosition.x += realSpacing;
            }
            else
            {
	            // isReset is already false here, so looping passes restart from x = conentWidth
	            // plus the image and gap, entering from the right.
	            startPosition = isReset 
		            ? initialPosition 
		            : new Vector3(conentWidth, rectTransform.anchoredPosition.y);
	            startPosition.x += imageWidth;
	            startPosition.x += realSpacing;
            }
            rectTransform.anchoredPosition = startPosition;
        }
    }
    
	public void ResetText(string newText, string imgSprite = null)
    {
        // Nothing changes when neither text component is assigned.
        if (textComponent == null && tmpComponent == null)
        {
	        return;
        }

        // An empty sprite name hides the image so the next measurement counts no image width or
        // spacing.
        if (string.IsNullOrEmpty(imgSprite))
        {
	        if (imageComponent != null)
	        {
		        imageComponent.gameObject.SetActive(false);
	        }
        }
        else
        {
	        if (imageComponent != null)
	        {
		        imageComponent.gameObject.SetActive(true);
		        imageComponent.SetSprite(imgSprite);
	        }
        }

        // Makes the next pass start again from initialPosition instead of the right edge.
        isReset = true; // 标记为重置状态
        if (textComponent != null)
        {
	        textComponent.text = newText;
        }

        if (tmpComponent != null)
        {
	        tmpComponent.text = newText;
        }
        // Measured after the text changes so preferredWidth reflects the new content.
        CalculateTotalWidth();
        StartScrolling();
    }
}
