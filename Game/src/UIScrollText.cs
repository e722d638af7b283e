/*
 * Scrolls a Text wider than its mask with a looping DOTween sequence, and puts it back to its
 * original layout when it fits. Awake records the original pivot, anchors and position, and
 * SetText or SetTextStr then rebuild or remove the sequence. Disabling the object pauses the
 * sequence and enabling it restarts it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIScrollText : MonoBehaviour
{
    public Mask mask;
    public Text text;
    public float speed = 10f;
    public float delay = 0.5f;
    public LoopType loopType;

    private RectTransform maskRectTrans;
    private RectTransform textRectTrans;
    private ContentSizeFitter textFitter;
    private Sequence tweenSeq;

    private string lastText;

    private Vector2 oriAnchorPos;
    private Vector2 oriPivot;
    private Vector2 oriAnchorMax;
    private Vector2 oriAnchorMin;

    public void SetText(string textID, params object[] args)
    {
        text.text = Localization.Get(textID, args);
        OnTextChanged();
    }

    public void SetTextStr(string str)
    {
        text.text = str;
        OnTextChanged();
    }

    void Awake()
    {
        maskRectTrans = mask.transform.GetComponent<RectTransform>();

        textRectTrans = text.transform.GetComponent<RectTransform>();
        textFitter = text.transform.GetComponent<ContentSizeFitter>();

        oriAnchorPos = textRectTrans.anchoredPosition;
        oriPivot = textRectTrans.pivot;
        oriAnchorMax = textRectTrans.anchorMax;
        oriAnchorMin = textRectTrans.anchorMin;
    }

    void OnDisable()
    {
        if (tweenSeq != null)
        {
            tweenSeq.Pause();
        }
    }

    void OnEnable()
    {
        if (tweenSeq != null)
        {
            // Starts again from the first pause instead of resuming where OnDisable paused.
            tweenSeq.Restart(true);
        }
    }

    void OnTextChanged()
    {
        // Setting the same string again skips all work; lastText starts null, so the first text is
        // always measured.
        if (text.text != lastText)
        {
            lastText = text.text;
            textFitter.SetLayoutHorizontal();
            // Positive only when the text is wider than the mask, and then it is how far the text
            // must move to show its right end.
            float distance = textRectTrans.rect.width - maskRectTrans.rect.width;

            if (distance > 0)
            {
                textRectTrans.pivot = new Vector2(0, oriPivot.y);//将锚点改到最左
                textRectTrans.anchorMax = new Vector2(0, 0.5f);
                textRectTrans.anchorMin = new Vector2(0, 0.5f);
                textRectTrans.anchoredPosition = Vector3.zero;

                // Killed before building the new sequence so two sequences never move the same
                // text.
                if (tweenSeq != null)
                {
                    tweenSeq.Kill();
                }
                TweenParams tParms = new TweenParams();//创建Tween参数
                tParms.SetLoops(-1, loopType);//参数设置循环次数和类型

                // Example: text 300 wide, mask 200 and speed 10 give distance 100 and 10 seconds
                // of movement between the two pauses.
                float t = distance / speed;//时间 = 距离 / 速度
                tweenSeq = DOTween.Sequence();//创建动画序列
                // A relative move by 0 changes nothing, so this step only holds the text still for
                // delay seconds.
                tweenSeq.Append(textRectTrans.DOAnchorPosX(0, delay).SetRelative(true));//前置延时
                tweenSeq.Append(textRectTrans.DOAnchorPosX(-distance, t).SetEase(Ease.InOutCubic).SetRelative(true).SetAs(tParms));//横向移动
                tweenSeq.Append(textRectTrans.DOAnchorPosX(0, delay).SetRelative(true));//后置延时
                // Loops without end; loopType sets how each repeat begins.
                tweenSeq.SetAs(tParms);//为动画序列设置参数
                tweenSeq.Play();//播放动画
            }
            else
            {
                if (tweenSeq != null)
                {
                    tweenSeq.Kill();//关掉动画
                    tweenSeq = null;
                }
                textRectTrans.pivot = oriPivot;//还原数据
                textRectTrans.anchorMax = oriAnchorMax;
                textRectTrans.anchorMin = oriAnchorMin;
                textRectTrans.anchoredPosition = oriAnchorPos;
            }
        }
    }
}
