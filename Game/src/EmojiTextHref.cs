using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The child of a UIEmojiText that underlines its links: a line of the given height along the
/// bottom of each box that a link covers, in this graphic's colour.
/// </summary>
public class EmojiTextHref : MaskableGraphic
{
    private readonly List<Rect> _rects = new List<Rect>();
    private float _lineHeight;

    /// <summary>Takes the links' boxes and the line's height. The text hands them over while it is
    /// rebuilt, and has marked this child dirty after itself, so the child's mesh follows.</summary>
    public void SetHrefInfoAndLineHeight(List<HrefInfo> hrefInfos, float lineHeight)
    {
        _rects.Clear();
        foreach (HrefInfo hrefInfo in hrefInfos)
            _rects.AddRange(hrefInfo.ClickRects);
        _lineHeight = lineHeight;
        SetVerticesDirty();
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        var quad = new UIVertex[4];
        foreach (Rect rect in _rects)
        {
            quad[0] = Corner(rect.xMin, rect.yMin + _lineHeight);
            quad[1] = Corner(rect.xMax, rect.yMin + _lineHeight);
            quad[2] = Corner(rect.xMax, rect.yMin);
            quad[3] = Corner(rect.xMin, rect.yMin);
            vh.AddUIVertexQuad(quad);
        }
    }

    private UIVertex Corner(float x, float y)
    {
        UIVertex vertex = UIVertex.simpleVert;
        vertex.position = new Vector3(x, y);
        vertex.color = color;
        return vertex;
    }
}
