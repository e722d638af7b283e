/*
 * Replaces Image's mesh with a single quad covering the pixel-adjusted rect. The quad's texture
 * coordinates come from the m_UV sub-rectangle rather than from the sprite. Each vertex also
 * passes m_nIndex to the shader in the fourth UV component.
 */
namespace Svga
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof (CanvasRenderer))]
    [AddComponentMenu("UI/svgaAtlasImage", 120)]
    public class svgaAltasImage : Image
    {
        public int m_nIndex = 0;

        public Vector4 m_UV;

        public Matrix4x4 _matrix32;

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            var r = GetPixelAdjustedRect();

            // Packs the rect as min x, min y, max x, max y.
            var v = new Vector4(r.position.x, r.position.y, r.position.x + r.width, r.position.y + r.height);
            var color32 = color;

            toFill.Clear();
            Quaternion quaternion = new Quaternion(0, 0, 0, 1);
            Vector3 vector31 = new Vector3(1, 1, 1);
            // These are translation-only matrices with identity rotation and unit scale, so
            // GetPosition returns the corner itself.
            var leftBottom = Matrix4x4.TRS(new Vector3(v.x, v.y), quaternion, vector31);
            var leftTop = Matrix4x4.TRS(new Vector3(v.x, v.w), quaternion, vector31);
            var rightTop = Matrix4x4.TRS(new Vector3(v.z, v.w), quaternion, vector31);
            var rightBottom = Matrix4x4.TRS(new Vector3(v.z, v.y), quaternion, vector31);



            {
                // m_UV is an offset (x,y) plus a size (z,w). For example, (0.5,0,0.25,0.5) maps
                // this quad to u 0.5–0.75 and v 0–0.5.
                toFill.AddVert(leftBottom.GetPosition(), color32, new Vector4(m_UV.x, m_UV.y, 0, m_nIndex));
                toFill.AddVert(leftTop.GetPosition(), color32, new Vector4(m_UV.x, m_UV.y + m_UV.w, 0, m_nIndex));
                toFill.AddVert(rightTop.GetPosition(), color32, new Vector4(m_UV.x + m_UV.z, m_UV.y + m_UV.w, 0, m_nIndex));
                toFill.AddVert(rightBottom.GetPosition(), color32, new Vector4(m_UV.x + m_UV.z, m_UV.y, 0, m_nIndex));

                // Vertices are ordered left-bottom, left-top, right-top, right-bottom, so these
                // two triangles split the quad along the left-bottom to right-top diagonal.
                toFill.AddTriangle(0, 1, 2);
                toFill.AddTriangle(2, 3, 0);
            }
        }
    }
}
