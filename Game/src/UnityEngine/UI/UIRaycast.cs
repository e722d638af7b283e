/*
 * Adds no geometry of its own, and clears the vertex buffer unless fillColor is true.
 */
namespace UnityEngine.UI
{
    public class UIRaycast : MaskableGraphic
    {
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            if (!fillColor) toFill.Clear();
        }
        public bool fillColor = false;
    }
}
