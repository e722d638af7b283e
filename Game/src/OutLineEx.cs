/*
 * Draws outline copies of a UI graphic by duplicating its mesh at offsets chosen by `type`.
 * ModifyMesh reads the triangle vertex stream and calls Shadow's ApplyShadowZeroAlloc once per
 * direction, then rebuilds the VertexHelper from the enlarged list. Each call turns the vertex
 * range it is given into copies shifted and tinted with effectColor, and appends the unshifted
 * vertices after them, so the real glyph stays last and draws on top. The single-direction types
 * add one copy. OutLine4 adds four diagonal copies, and OutLine8 adds those four plus four along
 * the axes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/OutLineEx")]
public class OutLineEx : Shadow
{
    protected OutLineEx()
    { }

    /// <summary>
    /// Chooses which offset copies are drawn; the default is the four diagonals.
    /// </summary>
    public OutLineType type = OutLineType.OutLine4;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive()) return;
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        // Reserves room for 5 × n vertices: the original plus four copies, which is exactly
        // OutLine4's output. OutLine8 ends at 9 × n, so the list grows beyond this.
        var neededCpacity = verts.Count * 5;
        if (verts.Capacity < neededCpacity)
            verts.Capacity = neededCpacity;
        
        // The unshifted vertices always sit in the last n entries, so each later call works on
        // [start, end) equal to that tail. With n = 6: the first call leaves 12 entries, then
        // start = 6 and end = 12; the next call shifts entries 6..11 and appends to reach 18, and
        // so on.
        var start = 0;
        var end = verts.Count;
        if (type == OutLineType.OutLineLeft)
        {
            // Each single-direction type makes one call, giving 2 × n vertices; the direction only
            // flips the sign of the x or y distance.
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);
        }
        else if (type == OutLineType.OutLineRight)
        {
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y);
        }
        else if(type == OutLineType.OutLineTop)
        {
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);
        }
        else if (type == OutLineType.OutLineDown)
        {
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);
        }
        else if(type == OutLineType.OutLine4)
        {
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);
        }
        else if (type == OutLineType.OutLine8)
        {
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, effectDistance.y);
            
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, -effectDistance.y);
        }

        // GetUIVertexStream returned a triangle list of three vertices per triangle, so the helper
        // is cleared and refilled as a triangle stream rather than as quads.
        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
}
