using System.Collections.Generic;
using Svga;
using UnityEngine;

/// <summary>
/// Sits on one slice (svgaAltasImage) of an SVGA animation: keeps the slice's unclipped frames and,
/// for each frame drawn, gives the slice that frame's affine transform (scaled to the view) and
/// alpha. A frame past the slice's last keeps the slice as it is.
/// </summary>
public class ShaderPropertyController : MonoBehaviour
{
    public List<FrameEntity> frameEntities;

    private svgaAltasImage _image;

    public void DrawFrame(int frame, float scale)
    {
        if (frameEntities == null || frame < 0 || frame >= frameEntities.Count) return;
        if (_image == null) _image = GetComponent<svgaAltasImage>();
        if (_image == null) return;
        FrameEntity entity = frameEntities[frame];
        Svga.Transform t = entity.Transform;
        Matrix4x4 m = Matrix4x4.identity;
        if (t != null)
        {
            m.m00 = t.A * scale;
            m.m10 = t.B * scale;
            m.m01 = t.C * scale;
            m.m11 = t.D * scale;
            m.m03 = t.Tx * scale;
            m.m13 = t.Ty * scale;
        }
        _image._matrix32 = m;
        Color c = _image.color;
        c.a = entity.Alpha;
        _image.color = c;
        _image.SetVerticesDirty();
    }
}
