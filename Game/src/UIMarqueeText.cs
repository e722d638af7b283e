/*
 * Scrolls a single line of text leftward in a loop when it is wider than the masked area, using
 * the text and one clone placed a gap behind it. SetText or SetTextStr refit the text, decide
 * whether scrolling is needed and lay out both copies through ResetTextPos. Update then moves both
 * copies by speed pixels per second and wraps whichever one passes the left limit to the back of
 * the other. The clone is made on first need and destroyed once the text fits again.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectMask2D))]
public class UIMarqueeText : MonoBehaviour
{
    public UIText text;
    public float speed = 50f;
    public float delay = 1f;
    /// <summary>
    /// Gap in pixels between the end of one copy and the start of the other; delay is the pause in
    /// seconds after each wrap.
    /// </summary>
    public float space = 60f;

    private RectMask2D mask;
    private RectTransform maskRectTrans;
    private RectTransform textRectTrans;
    private ContentSizeFitter textFitter;

    private string lastText;
    private bool needAnimation;
    private float delayTime;
    private float textWidth;
    private float minPos;
    private float resetPos;

    private RectTransform cloneTextRectTrans;

    public void SetText(string textID, params object[] args)
    {
        text.SetText(Localization.Get(textID, args));
        OnTextChanged();
    }

    public void SetTextStr(string str)
    {
        text.SetText(str);
        OnTextChanged();
    }

    void Awake()
    {
        mask = GetComponent<RectMask2D>();
        mask.enabled = true;
        maskRectTrans = mask.transform.GetComponent<RectTransform>();

        textRectTrans = text.transform.GetComponent<RectTransform>();
        // With a left pivot, anchoredPosition.x is the text's left edge, so 0 lines it up with the
        // mask's left side.
        textRectTrans.pivot = new Vector2(0, 0.5f);
        textRectTrans.anchorMax = new Vector2(1, 1);
        textRectTrans.anchorMin = new Vector2(0, 0);
        textRectTrans.anchoredPosition = Vector3.zero;

        textFitter = text.transform.GetComponent<ContentSizeFitter>();

        // These mask-based values are replaced in ResetTextPos before any scrolling, since Update
        // calls it whenever scrolling is needed and no clone exists.
        textWidth = maskRectTrans.rect.size.x;
        minPos = -textWidth;
        resetPos = textWidth * 2 + space * 2;

        text.font = GetComponentInParent<ResModuleUtility>().LoadFont(text.fontIndex, false);
    }

    void OnEnable()
    {
        if (textFitter != null)
            textFitter.SetLayoutHorizontal();

        if (textRectTrans != null && maskRectTrans != null)
            needAnimation = textRectTrans.rect.width > maskRectTrans.rect.width;
    }

    void Update()
    {
        if (needAnimation)
        {
            if (cloneTextRectTrans == null)
            {
                ResetTextPos();
            }

            if (delayTime > 0)
            {
                delayTime -= Time.deltaTime;
            }
            else
            {
                textRectTrans.anchoredPosition -= new Vector2(Time.deltaTime * speed, 0);
                cloneTextRectTrans.anchoredPosition -= new Vector2(Time.deltaTime * speed, 0);

                // Example: width 200 and space 60 give minPos -260 and resetPos 520, and the clone
                // starts at 260; when the text passes -260 the clone sits at 0 and the text jumps
                // to 260, and delay pauses both.
                if (textRectTrans.anchoredPosition.x < minPos)
                {
                    delayTime = delay;
                    textRectTrans.anchoredPosition += new Vector2(resetPos, 0);
                }

                if (cloneTextRectTrans.anchoredPosition.x < minPos)
                {
                    delayTime = delay;
                    cloneTextRectTrans.anchoredPosition += new Vector2(resetPos, 0);
                }
            }
        }
    }

    void OnTextChanged()
    {
        lastText = text.text;
        textFitter.SetLayoutHorizontal();
        needAnimation = textRectTrans.rect.size.x > maskRectTrans.rect.size.x;
        delayTime = delay;
        ResetTextPos();
    }

    void ResetTextPos()
    {
        textRectTrans.anchoredPosition = Vector2.zero;

        if (needAnimation)
        {
            textWidth = textRectTrans.rect.size.x;
            minPos = -textWidth - space;
            resetPos = textWidth * 2 + space * 2;
            if (cloneTextRectTrans == null)
            {
                // The copy already holds the current text, so only a reused clone needs its text
                // set and refitted.
                cloneTextRectTrans = Instantiate(text.gameObject, transform).GetComponent<RectTransform>();
            }
            else
            {
                cloneTextRectTrans.GetComponent<Text>().text = lastText;
                cloneTextRectTrans.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            }
            cloneTextRectTrans.anchoredPosition = new Vector2(textWidth + space, 0);
        }
        else
        {
            if (cloneTextRectTrans != null)
            {
                Destroy(cloneTextRectTrans.gameObject);
                cloneTextRectTrans = null;
            }
        }
    }
}
