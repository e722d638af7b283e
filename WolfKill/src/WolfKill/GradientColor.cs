using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical colour gradient over a UI graphic's mesh (a rank title's text): the gradient's time
/// 0 at the top, 1 at the bottom, multiplied into each vertex's colour.
/// </summary>
public class GradientColor : BaseMeshEffect
{
    public UnityEngine.Gradient gradient = new UnityEngine.Gradient();

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        UIVertex vertex = new UIVertex();
        float top = float.MinValue, bottom = float.MaxValue;
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref vertex, i);
            top = Mathf.Max(top, vertex.position.y);
            bottom = Mathf.Min(bottom, vertex.position.y);
        }

        float height = top - bottom;
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref vertex, i);
            float time = height > 0f ? (top - vertex.position.y) / height : 0f;
            vertex.color = (Color)vertex.color * gradient.Evaluate(time);
            vh.SetUIVertex(vertex, i);
        }
    }
}
