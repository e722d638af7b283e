/*
 * Draws one frame of a horizontal sprite strip as a single quad and steps through the frames over
 * time. Update moves frameIndex forward and marks the vertices dirty, and OnPopulateMesh then maps
 * the quad's UVs to that frame's slice of the texture.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 支持动态序列帧播放的 Graphic，不依赖 Image 组件
/// </summary>
[RequireComponent(typeof(CanvasRenderer))]
public class FrameStripGraphic : MaskableGraphic
{
    [Header("序列帧贴图 (水平排列)")]
    public Texture m_Texture;

    [Header("帧数 (水平切分)")]
    public int framesX = 7;

    [Header("播放帧率 (FPS)")]
    public float fps = 10f;

    [Range(0, 1000), Header("当前帧索引")]
    public int frameIndex;

    private float m_Timer;

    // === Graphic 基础 ===
    public override Texture mainTexture =>
        m_Texture ? m_Texture : s_WhiteTexture;

    protected override void OnEnable()
    {
        base.OnEnable();
        SetVerticesDirty();
    }

    private void Update()
    {
        if (framesX <= 0 || m_Texture == null || fps <= 0)
            return;

        m_Timer += Time.deltaTime;
        float interval = 1f / fps;

        // At most one frame is advanced per Update, and the leftover time is kept; frameIndex
        // wraps to 0 after framesX-1.
        if (m_Timer >= interval)
        {
            m_Timer -= interval;
            frameIndex = (frameIndex + 1) % framesX;
            SetVerticesDirty();
        }
    }

    // === 编辑器支持 ===
    public override void SetNativeSize()
    {
        if (m_Texture != null && framesX > 0)
        {
            // The native width is one frame's width, so a 700-pixel strip of 7 frames gives 100.
            float w = (float)m_Texture.width / framesX;
            float h = m_Texture.height;
            rectTransform.sizeDelta = new Vector2(w, h);
        }
    }

    // === 构建 Mesh ===
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();

        if (m_Texture == null || framesX <= 0)
            return;

        Rect r = GetPixelAdjustedRect();
        Color32 c = color;

        // With framesX 7 and frameIndex 3, the slice spans u 0.4286 to 0.5714 over the full
        // height.
        float frameWidth = 1f / framesX;
        float xMin = frameIndex * frameWidth;
        float xMax = xMin + frameWidth;

        // 四个顶点
        vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(xMin, 0));
        vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(xMin, 1));
        vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(xMax, 1));
        vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(xMax, 0));

        // 两个三角形
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
    }
}
