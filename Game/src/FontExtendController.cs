/*
 * Gives each glyph quad of a UI Text normals pointing outward from the quad's center, and feeds
 * its material the text's screen rectangle and a mask offset so a shine can sweep across it.
 * ModifyMesh reshapes the mesh on each Text rebuild. Update does work only when m_fFontShineX, set
 * in the inspector or by Shine, has changed, and only after Start has found the UI camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// 全向流光封装类   
/// 流光 - 字体网格法线计算
/// </summary>
[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class FontExtendController : BaseMeshEffect
{
    private static readonly int m_KeyPosName = Shader.PropertyToID("_KeyPos");
    private static readonly int m_MaskTexSTName = Shader.PropertyToID("_MaskTex_ST");
    private static readonly int m_MaskOffsetXName = Shader.PropertyToID("_MaskOffsetX");

    private Material m_TextMat = null;
    private RectTransform m_RectTrans = null;

    /// <summary>
    /// 流光Mask 偏移 X
    /// </summary>
    [Range(0, 1)]
    public float m_fFontShineX = 0;
    private float m_fLateFontShineX = 0;
    private Camera m_uiCam;

    protected override void Start()
    {
        m_TextMat = GetComponent<Text>().material;
        m_RectTrans = GetComponent<RectTransform>();
        // Looks for a child named UICamera under UIRoot.instance; if none is found, m_uiCam stays
        // null and Update never touches the material.
        Transform uicamTrans = UIRoot.instance.transform.Find("UICamera");
        if(null!=uicamTrans)
        {
            m_uiCam = uicamTrans.GetComponent<Camera>();
        }
    }

    /// <summary>
    /// 修改法线
    /// </summary>
    /// <param name="aVert"></param>
    /// <param name="startPos"></param>
    private static void ModifyNormal(ref UIVertex aVert, Vector3 startPos)
    {
        aVert.normal = CalcNormal(startPos, aVert.position);
    }

    /// <summary>
    /// 计算法线
    /// </summary>
    /// <param name="startPos">开始位置</param>
    /// <param name="endPos"></param>
    /// <returns></returns>
    private static Vector3 CalcNormal(Vector3 startPos, Vector3 endPos )
    {
        return (Vector3.Normalize(endPos - startPos));
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
            return;

        List<UIVertex> vertexs = new List<UIVertex>();
        vh.GetUIVertexStream(vertexs);

        List<UIVertex> vertexs_new = new List<UIVertex>();
        // The triangle stream holds six vertices per glyph quad, two triangles sharing corners, so
        // the loop steps by six.
        for (int i = 0; i < vertexs.Count; i += 6)
        {
            // Vertices i and i+2 are opposite corners, so their midpoint is the quad center; for a
            // glyph from (0,0) to (20,30), the corner (0,0) gets normal (-0.55,-0.83,0).
            Vector3 sumPos = (vertexs[i].position + vertexs[i + 2].position) / 2;

            UIVertex vert = vertexs[i];
            ModifyNormal(ref vert, sumPos);
            vertexs_new.Add(vert);

            vert = vertexs[i + 1];
            ModifyNormal(ref vert, sumPos);
            vertexs_new.Add(vert);

            vert = vertexs[i + 2];
            ModifyNormal(ref vert, sumPos);
            vertexs_new.Add(vert);

            vert = vertexs[i + 3];
            ModifyNormal(ref vert, sumPos);
            vertexs_new.Add(vert);

            vert = vertexs[i + 4];
            ModifyNormal(ref vert, sumPos);
            vertexs_new.Add(vert);

            vert = vertexs[i + 5];
            ModifyNormal(ref vert, sumPos);
            vertexs_new.Add(vert);
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexs_new);
    }

    void Update()
    {
        if (null == m_uiCam)
            return;

        if (Mathf.Abs(m_fLateFontShineX - m_fFontShineX) < Mathf.Epsilon)
            return;

        m_fLateFontShineX = m_fFontShineX;

        // The stored value is updated before this check, so a material without _MaskTex_ST is not
        // retried until the shine value changes again.
        if (!m_TextMat.HasVector(m_MaskTexSTName))
            return;

        Vector3[] worldCorners = new Vector3[4];
        m_RectTrans.GetWorldCorners(worldCorners);

        Vector2 screenPosMin = RectTransformUtility.WorldToScreenPoint(m_uiCam, worldCorners[0]);
        Vector2 screenPosMax = RectTransformUtility.WorldToScreenPoint(m_uiCam, worldCorners[2]);
        float width = screenPosMax.x - screenPosMin.x;
        float height = screenPosMax.y - screenPosMin.y;

        Vector2 pos = screenPosMin;
        // The bottom-left corner is sent relative to the screen center: on a 1080x1920 screen, a
        // corner at (100,200) gives (-440,-760), followed by width and height in pixels.
        Vector4 keyPosValue = new Vector4(
            pos.x - Screen.width / 2f,
            pos.y - Screen.height / 2f,
            width,
            height);

        m_TextMat.SetVector(m_KeyPosName, keyPosValue);

        Vector4 texST = m_TextMat.GetVector(m_MaskTexSTName);

        // Shine 0 gives offset 1 and shine 1 gives the negated mask tiling; with tiling 2, shine
        // 0.5 gives -0.5.
        float fOffsetX = Mathf.Lerp(1, -texST.x, m_fFontShineX);
        graphic.materialForRendering.SetFloat(m_MaskOffsetXName, fOffsetX);
    }

    public void Shine(float fFontShineX)
    {
        m_fFontShineX = fFontShineX;
    }
}
