/*
 * Pulses an Image's colour forever between startColor and endColor. Start launches the coroutine
 * only when uiElement is set. Each half of the cycle lerps over duration seconds, then waits for
 * the end of the frame before reversing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ui颜色呼吸变化
/// </summary>
public class UIBreathingEffect : MonoBehaviour
{
    public Image uiElement;
    public Color startColor;
    public Color endColor;
    public float duration = 1f; // 效果持续时间

    private void Start()
    {
        if (uiElement != null)
        {
            StartCoroutine(BreathColor());
        }
    }

    private IEnumerator BreathColor()
    {
        while (true)
        {
            // 从初始颜色过渡到目标颜色
            float time = 0f;
            while (time < duration)
            {
                // The lerp factor stays below 1 inside the loop, so the last frame falls just
                // short of the target. The next half then starts exactly at that colour. When
                // duration is 0 both loops are skipped and the colour never changes.
                uiElement.color = Color.Lerp(startColor, endColor, time / duration);
                time += Time.deltaTime;

                yield return null; // 等待下一帧更新
            }

            yield return new WaitForEndOfFrame();

            // 从目标颜色过渡回初始颜色
            time = 0f;
            while (time < duration)
            {
                uiElement.color = Color.Lerp(endColor, startColor, time / duration);
                time += Time.deltaTime;

                yield return null; // 等待下一帧更新
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
