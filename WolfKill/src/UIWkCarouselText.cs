/*
 * Shows one line of text inside a RectMask2D and turns it into a looping marquee when it is wider
 * than the mask. SetTextStr measures the text after a forced layout rebuild and decides between
 * the two modes. When the text is too wide, a second copy of the text is created once and placed
 * after the first, and Update moves both left. Each copy jumps behind the other after it leaves
 * the view. When the text fits, it is anchored left, center or right and scrolling stops. Two
 * DOTween effects, a shine sweep and a fade-and-slide, can be played on the same text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

[RequireComponent(typeof(RectMask2D))]
public class UIWkCarouselText : MonoBehaviour
{
    public float space = 60.0f;
    public float speed = 100.0f;

    public Text text;

    private Text _copyText;
    /// <summary>
    /// Holds the original text first and, once GetCopyText has run, the copy second; scrolling only
    /// runs with both present.
    /// </summary>
    List<RectTransform> rectTransforms = new List<RectTransform>(); //循环的文本

    private RectMask2D rectMask; //滚动条上的组件

    private bool isPlayTween;
    private float playTweenTime;
    
    FontExtendController _fontExtendController;

    /// <summary>
    /// Scratch value reused by Update for each copy's new position.
    /// </summary>
    Vector2 pos;

    void Awake()
    {
        // Starts empty so no authored text shows before SetTextStr measures something.
        text.text = string.Empty;
        rectMask = GetComponent<RectMask2D>();
        rectTransforms.Add(text.rectTransform);
        _fontExtendController = text.GetComponent<FontExtendController>();
    }

    void Update()
    {
        if (isPlayTween && rectTransforms.Count >= 2)
        {
            // Scrolling waits one real-time second after SetTextStr started it, so the start of
            // the text is readable first.
            if (Time.realtimeSinceStartup - playTweenTime > 1f)
            {
                for (var i = 0; i < rectTransforms.Count; i++)
                {
                    pos = rectTransforms[i].anchoredPosition + Vector2.left * speed * Time.deltaTime;
                    rectTransforms[i].anchoredPosition = pos;
                    var w = rectTransforms[i].rect.size.x + space;
                    // w is this copy's width plus the gap. Example: width 300 and space 60 give w
                    // 360. Once the copy's x reaches -360, it is placed 360 to the right of the
                    // other copy, which keeps the loop seamless.
                    if (rectTransforms[i].anchoredPosition.x <= -w)
                    {
                        // Only two entries ever exist, so (i + 1) % 2 picks the other copy: 0
                        // gives 1 and 1 gives 0.
                        var nextIndex = (i + 1) % 2;
                        rectTransforms[i].anchoredPosition = rectTransforms[nextIndex].anchoredPosition + Vector2.right * w;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clones the text object under this transform on first use only and adds it to rectTransforms,
    /// so later calls reuse the same copy.
    /// </summary>
    private Text GetCopyText()
    {
        if (_copyText == null)
        {
            _copyText = Instantiate(text.gameObject, transform).GetComponent<Text>();
            _copyText.text = string.Empty;
            SetAnchorsLeft(_copyText.rectTransform);
            rectTransforms.Add(_copyText.rectTransform);
        }

        return _copyText;
    }

    public void SetText(string textID, params object[] args)
    {
        // Formats the localized string for textID with args, then applies it through the same
        // measure-and-scroll logic.
        var str = Localization.Get(textID, args);
        SetTextStr(str);
    }

    public void SetTextStr(string str, int defaultAnchors = 0)
    {
        // The mask's width is the visible width the text is compared against.
        var targetWdith = rectMask.rectTransform.rect.size.x;

        text.text = str;
        // Forces layout now so the text's rect reflects the new string before its width is read.
        LayoutRebuilder.ForceRebuildLayoutImmediate(text.rectTransform);
        var textWidth = text.rectTransform.rect.size.x;
        // True only when the text is strictly wider than the mask. Example: text 420 and mask 300
        // gives 120 and starts scrolling, while text 280 gives 0 and uses the static branch.
        if (Math.Max(0, textWidth - targetWdith) > 0)
        {
            SetAnchorsLeft(text.rectTransform);
            text.text = str;
            var copyText = GetCopyText();
            copyText.text = str;
            text.rectTransform.anchoredPosition = new Vector2(0, text.rectTransform.anchoredPosition.y);
            // The copy starts one text width plus space to the right of the original, matching the
            // spacing Update keeps when it wraps copies.
            copyText.rectTransform.anchoredPosition = new Vector2(textWidth + space, text.rectTransform.anchoredPosition.y);
            isPlayTween = true;
            playTweenTime = Time.realtimeSinceStartup;
        }
        else
        {
            // defaultAnchors is compared with the NguiAnchors values; any other value falls back
            // to left anchoring.
            if (defaultAnchors == (int)NguiAnchors.Left)
                SetAnchorsLeft(text.rectTransform);
            else if (defaultAnchors == (int)NguiAnchors.Center)
                SetAnchorsCenter(text.rectTransform);
            else if (defaultAnchors == (int)NguiAnchors.Right)
                SetAnchorsRight(text.rectTransform);
            else
                SetAnchorsLeft(text.rectTransform);
            text.rectTransform.anchoredPosition = new Vector2(0, text.rectTransform.anchoredPosition.y);
            // Emptying the copy hides it without destroying it, so a later overflowing string can
            // reuse it.
            if (_copyText != null)
                _copyText.text = string.Empty;
            isPlayTween = false;
        }
    }

    public void PlayHighLightEffect()
    {
        if (_fontExtendController == null)
        {
            return;
        }

        // Resets the shine position to 0 and tweens it to 1 over half a second. This does nothing
        // if the text has no FontExtendController.
        _fontExtendController.m_fFontShineX = 0;
        DOTween.To(() => 0f, x =>
         {
             _fontExtendController.m_fFontShineX = x;
         }, 1f, 0.5f).SetAutoKill();
    }

    public void PlayTextEaseAnim()
    {
        var duration = 0.3f;
        var seq = DOTween.Sequence();
        Ease easeType = Ease.InOutQuad;
        // The first half fades the text out while sliding it 25 units right of its current x over
        // 0.3 seconds.
        seq.Append(text.DOFade(0f, duration).SetEase(easeType)).Join(text.rectTransform.DOLocalMoveX(text.rectTransform.localPosition.x + 25f, duration).SetEase(easeType));

        Sequence seq2 = DOTween.Sequence();
        Ease easeType2 = Ease.OutExpo;
        // After a 0.1 second pause, the text snaps to 25 units left of the x captured at call
        // time. It then fades in and slides back to that x, so it ends where it started.
        seq2.Append(text.rectTransform.DOLocalMoveX(text.rectTransform.localPosition.x - 25, 0))
            .Join(text.DOFade(1f, duration).SetEase(easeType2)).Join(text.rectTransform.DOLocalMoveX(text.rectTransform.localPosition.x, duration).SetEase(easeType2));

        seq.AppendInterval(0.1f).Append(seq2).SetLoops(1);
    }


    private void SetAnchorsLeft(RectTransform rectTransform)
    {
        rectTransform.pivot = new Vector2(0, 0.5f);
        rectTransform.anchorMin = new Vector2(0, 0.5f);
        rectTransform.anchorMax = new Vector2(0, 0.5f);
    }

    private void SetAnchorsCenter(RectTransform rectTransform)
    {
        rectTransform.pivot = new Vector2(0.5f, 0.5f);
        rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
        rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
    }

    private void SetAnchorsRight(RectTransform rectTransform)
    {
        rectTransform.pivot = new Vector2(1, 0.5f);
        rectTransform.anchorMin = new Vector2(1, 0.5f);
        rectTransform.anchorMax = new Vector2(1, 0.5f);
    }
}
