/*
 * Animates a wave over a texture shown in a RawImage. Each pixel column is cut at a sine-shaped
 * height, with an outline band at the cut and everything above it made transparent. DrawBoDongAnim
 * copies the source texture, caches its pixels and starts an endless DOTween whose value shifts
 * the sine's phase. Each tween step rebuilds the whole image from the cached pixels. The tween
 * pauses and resumes with the component and is killed on destroy.
 */
using DG.Tweening;
using UnityEngine;

public class UIAmplitude : MonoBehaviour
{
    public UnityEngine.UI.RawImage CurRawImage;
    [Header("波动底图")]
    public Texture2D ShowTexture;

    [Header("当前波动的起始高度，百分比相对于贴图高度")]
    public float HPrecent;
    [Header("当前波动振幅，相对于贴图高度")]
    public float CurSwingPrecent;
    [Header("波动周期")]
    public float CurSwingCycle;
    [Header("相位值，百分比相对于贴图宽度")]
    public float CurXiangWei;

    [Header("描边厚度")]
    public int outlineWidth;
    [Header("描边颜色")]
    public Color32 outlineColor;


    private int m_CurSwingValue;
    private Color32[] m_PixelsBase;
    private Color32[] m_PixelsDrawLine;

    [Header("动画时间")]
    public float AnimTime = 3;
    private Tweener m_CurTween;
    private Texture2D m_SourceTexture;
    private Texture2D m_CopyTexture;

    private void Awake()
    {
        InitData();
    }

    private void OnEnable()
    {
        if (m_CurTween != null) m_CurTween.Play();
    }

    private void OnDisable()
    {
        if (m_CurTween != null) m_CurTween.Pause();
    }

    private void OnDestroy()
    {
        if (m_CurTween != null)
        {
            m_CurTween.Kill();
            m_CurTween = null;
        }
    }

    private void InitData()
    {
        // Clamped only once in Awake; values changed later are used as they are.
        HPrecent = Mathf.Clamp(HPrecent, 0, 1.0f);
        CurSwingPrecent = Mathf.Clamp(CurSwingPrecent, 0, 1.0f);
        CurXiangWei = Mathf.Clamp(CurXiangWei, 0, 1.0f);
    }

    [ContextMenu("Test Paramater")]
    public void DrawBoDongAnim()
    {
        if (m_CurTween != null)
        {
            m_CurTween.Kill();
            m_CurTween = null;
        }

        if (ShowTexture == null) return;
        // Works on a copy so the source texture is not written to. The source is kept, so each
        // later call copies the original image.
        if (ShowTexture != m_CopyTexture) m_SourceTexture = ShowTexture;
        ShowTexture = Instantiate(m_SourceTexture);
        m_CopyTexture = ShowTexture;

        m_CurSwingValue = System.Convert.ToInt32(CurSwingPrecent * ShowTexture.height);
        CurRawImage.texture = ShowTexture;
        CurRawImage.SetNativeSize();
        m_PixelsBase = ShowTexture.GetPixels32();
        m_PixelsDrawLine = new Color32[m_PixelsBase.Length];

        float dotweenXiangWei = ShowTexture.width * CurXiangWei;
        // With LoopType.Incremental each loop starts where the last one ended, so v keeps growing
        // (0 to d, then d to 2d, and so on). The wave keeps moving in one direction instead of
        // jumping back.
        m_CurTween = DOTween.To(() => { return 0; }, v =>
        {
            // Restarts from the untouched pixels; otherwise rows cleared in the previous step
            // would stay cleared.
            System.Array.Copy(m_PixelsBase, m_PixelsDrawLine, m_PixelsBase.Length);
            for (int x = 0; x < ShowTexture.width; ++x)
            {
                float dtXValue = m_CurSwingValue * Mathf.Sin(CurSwingCycle * x - v);
                // Row of the outline's lower edge for column x, with rows counted up from the
                // texture's bottom. Example: height 100, HPrecent 0.5, outlineWidth 2 and a sine
                // of 0 give row 48. Rows 48 to 50 then take the outline color and rows 51 to 99
                // are cleared.
                int dtXRealValue = Mathf.Clamp(System.Convert.ToInt32(dtXValue) + (int)(HPrecent * ShowTexture.height) - outlineWidth, 0, ShowTexture.height - 1);

                for (int y = dtXRealValue; y < ShowTexture.height; ++y)
                {
                    if (y <= dtXRealValue + outlineWidth)
                        m_PixelsDrawLine[y * ShowTexture.width + x] = new Color32(outlineColor.r, outlineColor.g, outlineColor.b, m_PixelsDrawLine[y * ShowTexture.width + x].a);
                    else
                        m_PixelsDrawLine[y * ShowTexture.width + x] = Color.clear;
                }
            }
            ShowTexture.SetPixels32(m_PixelsDrawLine);
            ShowTexture.Apply();
        }, dotweenXiangWei, AnimTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
    }
}
