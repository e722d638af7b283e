/*
 * Displays one line of text inside a RectMask2D and scrolls it leftward as a marquee when it is
 * wider than the mask. Awake clones `text` to make a follower, left-anchors the clone and the
 * optional right-hand label, and caches the mask and both rects. SetText and SetTextStr measure
 * the string after a forced layout rebuild, then either start scrolling or centre the text and
 * stop. Update moves both rects left after a one-second delay and moves each one behind the other
 * once it fully leaves. When the right-hand label is shown, the mask is shifted to make room for
 * it, and two DOTween helpers animate a shine value or a fade-and-slide.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectMask2D))]
public class UICarouselText : MonoBehaviour
{
    //滚动的文本
    public Text text;
    //右边跟着的文本
    public RectTransform rithtText;
    //隐藏的文本
    public Transform rithtTextText;
    /// <summary>
    /// A clone of `text` that trails it by `space` so the loop has no gap. It is emptied whenever
    /// the text fits.
    /// </summary>
    private Text copyText;
    private RectMask2D rectMask;
    //是否播放动画
    private bool isPlayTween;
    //两个滚动文本
    private RectTransform[] rectTransforms;
    //动画开始播放的时间
    private float playTweenTime;
    //文字间的距离
    public float space = 60;
    public float speed = 100;
    //右边文字距离滚动文字的距离
    public float spaceRight = 30;
    
    private FontExtendController _fontExtendController;

    private void Awake()
    {
        //拷贝字体组件实现文字循环
        copyText = Instantiate(text.gameObject, transform).GetComponent<Text>();
        text.text = string.Empty;
        copyText.text = string.Empty;
        SetAnchorsLeft(copyText.rectTransform);
        if (rithtText != null)
        {
            SetAnchorsLeft(rithtText);
        }
        rectMask = GetComponent<RectMask2D>();
        // Index 0 is the original and index 1 is the clone. Update's (i + 1) % 2 depends on there
        // being exactly these two entries.
        rectTransforms = new RectTransform[2] { text.rectTransform, copyText.rectTransform };
        if (rithtText != null)
            rithtTextText = rithtText.transform.Find("tips_time");

        _fontExtendController = text.GetComponent<FontExtendController>();
    }
    
    private void Update()
    {
        if (isPlayTween)
        {
            if (rectTransforms.Length >= 2)
            {
                // Scrolling waits one second of unscaled real time after SetTextStr. The movement
                // itself uses Time.deltaTime, so it follows timeScale.
                if (Time.realtimeSinceStartup - playTweenTime > 1)
                {
                    for (int i = 0; i < rectTransforms.Length; i++)
                    {
                        var pos = rectTransforms[i].anchoredPosition + Vector2.left * speed * Time.deltaTime;
                        rectTransforms[i].anchoredPosition = pos;
                        // One loop length is the text width plus `space`. With width 300 and space
                        // 60, a rect that reaches x ≤ −360 is placed 360 to the right of the other
                        // rect.
                        var length = rectTransforms[i].rect.size.x + space;
                        if (rectTransforms[i].anchoredPosition.x <= -length)
                        {
                            int _i = (i + 1) % 2;
                            rectTransforms[i].anchoredPosition = rectTransforms[_i].anchoredPosition + Vector2.right * length;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 设置滚动文本
    /// </summary>
    /// <param name="textID"></param>
    public void SetText(string textID, params object[] args)
    {
        // Resolves the string through Localization.Get with the format args, then lays it out in
        // the same way as a raw string.
        var str = Localization.Get(textID, args);
        SetTextStr(str);
    }

    /// <summary>
    /// 设置滚动文本
    /// </summary>
    /// <param name="str"></param>
    public void SetTextStr(string str)
    {
        //mask的宽度
        float maskRectWidth = rectMask.rectTransform.rect.size.x;
        //text的宽度(TextGenerator.GetPreferredWidth可以获得文本所占宽度)
        text.text = str;
        //立马刷新组件可以获取当前显示文本宽度
        LayoutRebuilder.ForceRebuildLayoutImmediate(text.rectTransform);
        // The width is read only after the forced rebuild, so any layout component on the Text has
        // already resized the rect to the new string.
        float textWidth = text.rectTransform.rect.size.x;
        //超过mask2d的范围就循环显示
        float exceed = Math.Max(0, textWidth - maskRectWidth);
        // With a 400-wide mask, text 520 wide gives exceed 120 and scrolls; text 350 wide gives 0
        // and is centred.
        if (exceed > 0)
        {
            //拷贝字体赋值(GetPreferredWidth可获取文本宽度)
            SetAnchorsLeft(text.rectTransform);
            text.text = str;
            copyText.text = str;
            text.rectTransform.anchoredPosition = new Vector2(0,text.rectTransform.anchoredPosition.y);
            // The clone starts one text width plus `space` to the right, for example 520 + 60 =
            // 580.
            copyText.rectTransform.anchoredPosition = new Vector2(textWidth + space,text.rectTransform.anchoredPosition.y);
            //开启滚动
            isPlayTween = true;
            //设置动画播放时间
            playTweenTime = Time.realtimeSinceStartup;
            //设置右边文本位置
            if (rithtText != null)
            {
                RefreshRighTextPos();
                // Runs after RefreshRighTextPos has moved the mask. The label goes at mask-local x
                // = maskWidth / 2 + spaceRight, just past the right edge: 230 for a 400 mask and
                // spaceRight 30.
                rithtText.transform.position = rectMask.transform.TransformPoint(Vector2.right * (maskRectWidth * 0.5f + spaceRight));
            }
        }
        else
        {
            SetAnchorsCenter(text.rectTransform);
            text.rectTransform.anchoredPosition = new Vector2(0,text.rectTransform.anchoredPosition.y);
            //设置右边文本位置
            if (rithtText != null)
            {
                //计算text总共占的宽度
                textWidth = text.rectTransform.rect.size.x;
                RefreshRighTextPos();
                // With the text centred, this offset reduces to textWidth / 2 + spaceRight from
                // the text's centre. For text 350 wide and spaceRight 30, the label sits 205 to
                // the right.
                rithtText.transform.position = text.transform.TransformPoint(Vector2.right * (maskRectWidth * 0.5f + spaceRight - (maskRectWidth - textWidth) * 0.5f));
            }
            copyText.text = string.Empty;
            //关闭滚动
            isPlayTween = false;
        }
    }

    public void PlayHighLightEffect()
    {
        if (_fontExtendController == null)
            return;
        _fontExtendController.m_fFontShineX = 0;
        // Sets the shine value to 0 and tweens it to 1 over 0.5 s.
        DOTween.To(() => 0f,  (x) => _fontExtendController.m_fFontShineX = x, 1f, 0.5f).SetAutoKill(true);
    }
    
    public void PlayTextEaseAnim()
    {
        // Fades the text out while sliding it 25 units right over 0.3 s, waits 0.1 s, then snaps
        // it 25 units left of where it began and fades it in while moving it back. Every target x
        // is read when this method is called, not when each step plays.
        var time = 0.3f;
        Sequence seq = DOTween.Sequence();
        seq.Append(text.DOFade(0, time).SetEase(Ease.InOutQuad));
        seq.Join(text.rectTransform.DOLocalMoveX(text.rectTransform.localPosition.x + 25, time).SetEase(Ease.InOutQuad));
        
        Sequence seq1 = DOTween.Sequence();
        seq1.Append(text.rectTransform.DOLocalMoveX(text.rectTransform.localPosition.x - 25, 0));
        seq1.Join(text.DOFade(1, time).SetEase(Ease.OutExpo));
        seq1.Join(text.rectTransform.DOLocalMoveX(text.rectTransform.localPosition.x, time).SetEase(Ease.OutExpo));
        
        seq.AppendInterval(0.1f).Append(seq1).SetLoops(1);
    }
    
    /// <summary>
    /// 右边text距离左边text的距离
    /// </summary>
    private void RefreshRighTextPos()
    {
        //刷新文本宽度
        LayoutRebuilder.ForceRebuildLayoutImmediate(rithtText);
        float textWidth = rithtText.rect.size.x;
        if (rithtTextText.gameObject.activeSelf == false)
        {
            // The mask stays centred while the "tips_time" child is hidden or the label has zero
            // width.
            rectMask.rectTransform.anchoredPosition = new Vector2(0,rectMask.rectTransform.anchoredPosition.y);
        }
        else if(textWidth > 0 && rithtTextText.gameObject.activeSelf == true)
        {
            // The mask moves left by half of (label width + spaceRight) so the mask and label
            // together stay centred. A label 100 wide with spaceRight 30 gives −65.
            rectMask.rectTransform.anchoredPosition = new Vector2(-(textWidth + spaceRight) * 0.5f,rectMask.rectTransform.anchoredPosition.y);
        }
        else
        {
            rectMask.rectTransform.anchoredPosition = new Vector2(0,rectMask.rectTransform.anchoredPosition.y);
        }
    }

    private void SetAnchorsLeft(RectTransform rectTransform)
    {
        // With pivot and anchors at the left-middle, anchoredPosition.x is the rect's left edge
        // measured from the parent's left edge. Both the scroll and the −length test rely on this.
        rectTransform.pivot = new Vector2(0,0.5f);
        rectTransform.anchorMin = new Vector2(0,0.5f);
        rectTransform.anchorMax = new Vector2(0,0.5f);
    }

    private void SetAnchorsCenter(RectTransform rectTransform)
    {
        // Centres both pivot and anchors, so an anchoredPosition of x = 0 puts the text in the
        // middle of its parent.
        rectTransform.pivot = new Vector2(0.5f,0.5f);
        rectTransform.anchorMin = new Vector2(0.5f,0.5f);
        rectTransform.anchorMax = new Vector2(0.5f,0.5f);
    }
}
