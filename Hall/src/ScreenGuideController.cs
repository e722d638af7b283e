/*
 * Draws a guide highlight around a target UI rect, either by masking the background or by framing
 * the target with this Image. In BACKGROUND mode, each frame converts the target's padded screen
 * rect into a scale and offset vector for the material's _Rect property and clears _InitStatus. In
 * LINE mode, each frame resizes and moves this Image to surround the target. Start finds the UI
 * camera under UIRoot when none is assigned and takes the material from the Image. InitGuide
 * returns either mode to its initial state until the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

//访问屏幕的
[RequireComponent(typeof(Image))]
public class ScreenGuideController : MonoBehaviour
{
    [Tooltip("UI相机")]
    public Camera m_uiCam = null;
    [Tooltip("背景材质")]
    public Material m_Mat = null;
    [Tooltip("目标UI")]
    public RectTransform m_RectTrans = null;
    [Tooltip("引导类型")]
    public GuideType m_GuideType = GuideType.BACKGROUND;
    [Tooltip("偏移量")]
    public Vector2 m_Offset = new Vector2(50.0f, 50.0f);

    /// <summary>
    /// Property ids are looked up once and shared by all instances.
    /// </summary>
    private static readonly int m_nRectID = Shader.PropertyToID("_Rect");
    private static readonly int m_nInitID = Shader.PropertyToID("_InitStatus");


    private Image m_Image;
    private RectTransform m_RectTransSelf;

    public enum GuideType
    {
        BACKGROUND = 0,
        LINE,
    };

    // Start is called before the first frame update
    void Start()
    {
        if (null == m_uiCam)
        {
            Transform uiCamera = UIRoot.instance.transform.Find("UICamera");
            if (null != uiCamera)
            {
                m_uiCam = uiCamera.GetComponent<Camera>();
            }
        }

        // Replaces any material assigned in the inspector with the Image's own material.
        m_Mat = GetComponent<Image>().material;
        if (null != m_Mat)
        {
            m_Mat.SetFloat(m_nInitID, 1.0f);
        }
        m_Image = GetComponent<Image>();
        m_RectTransSelf = GetComponent<RectTransform>();
    }

    /// <summary>
    /// The reset lasts only until the next Update, which clears _InitStatus or re-enables the Image
    /// whenever the target and camera are set.
    /// </summary>
    public void InitGuide()
    {
        switch (m_GuideType)
        {
            case GuideType.BACKGROUND:
                {
                    if (null != m_Mat)
                        m_Mat.SetFloat(m_nInitID, 1.0f);
                }
                break;
            case GuideType.LINE:
                {
                    if (null != m_Image)
                        m_Image.enabled = false;
                }
                break;
        }
    }

    void UpdateBackGround()
    {
        if (null == m_Mat || null == m_RectTrans || null == m_uiCam)
            return;

        m_Mat.SetFloat(m_nInitID, 0.0f);
        var imageCorners = new Vector3[4];
        m_RectTrans.GetWorldCorners(imageCorners);

        // Corner 0 is bottom-left and corner 2 is top-right. m_Offset pads each side outward in
        // pixels.
        Vector2 min = RectTransformUtility.WorldToScreenPoint(m_uiCam, imageCorners[0]);
        min -= m_Offset;
        Vector2 max = RectTransformUtility.WorldToScreenPoint(m_uiCam, imageCorners[2]);
        max += m_Offset;

        float w = max.x - min.x;
        float h = max.y - min.y;

        // x and y scale the screen to the padded rect, and z and w equal min divided by the rect
        // size. For example, a 1000×500 screen with min (100,50) and max (300,150) gives w 200 and
        // h 100, so the vector is (5, 5, 0.5, 0.5).
        Vector4 vSF = new Vector4(
            Screen.width / w, Screen.height / h,
            min.x / Screen.width * (Screen.width / w),
            min.y / Screen.height * (Screen.height / h)
        );
        
        m_Mat.SetVector(m_nRectID, vSF);
    }

    void UpdateLine()
    {
        if (null == m_RectTrans || null == m_uiCam)
            return;
        m_Image.enabled = true;

        var imageCorners = new Vector3[4];
        m_RectTrans.GetWorldCorners(imageCorners);

        Vector2 min = RectTransformUtility.WorldToScreenPoint(m_uiCam, imageCorners[0]);
        Vector2 max = RectTransformUtility.WorldToScreenPoint(m_uiCam, imageCorners[2]);

        // Moves both screen corners into this object's local space so that sizeDelta can be set in
        // the same units.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            m_RectTransSelf, min, m_uiCam, out Vector2 localPoint_min);

        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            m_RectTransSelf, max, m_uiCam, out Vector2 localPoint_max);

        // Unlike the background mode, the offset is added once to the whole width and height
        // rather than to each side.
        float w = localPoint_max.x - localPoint_min.x + m_Offset.x;
        float h = localPoint_max.y - localPoint_min.y + m_Offset.y;

        m_RectTransSelf.sizeDelta = new Vector2(w, h);

        // Moves from the target's pivot to its centre. For example, with pivot (0,0) and local
        // width 200, the shift is +100 in x, scaled by lossyScale into world units.
        Vector2 localPoint = new Vector2(
            (0.5f - m_RectTrans.pivot.x) * (localPoint_max.x - localPoint_min.x),
            (0.5f - m_RectTrans.pivot.y) * (localPoint_max.y - localPoint_min.y)
        );
        m_RectTransSelf.position = 
            m_RectTrans.position + 
            new Vector3(
                localPoint.x * m_RectTrans.lossyScale.x, 
                localPoint.y * m_RectTrans.lossyScale.y, 
                0.0f
            );
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the highlight follows the target if it moves or resizes.
        switch(m_GuideType)
        {
            case GuideType.BACKGROUND:
                UpdateBackGround();
                break;

            case GuideType.LINE:
                UpdateLine();
                break;
        }
    }
}
