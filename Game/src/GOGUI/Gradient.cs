/*
 * Recolours a UI graphic's vertices into a two-colour gradient. Unity UI calls ModifyMesh each
 * time the graphic rebuilds its geometry, and the method reads the serialized colours, mode and
 * direction on every call. SetColor forces that rebuild itself. The mode and direction setters
 * only store the value, which applies at the next rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GOGUI
{
    [AddComponentMenu("UI/Effects/Gradient")]
    /// <summary>
    /// 给UI图形（如text）添加顶点颜色渐变效果。
    /// 属性：
    /// First Color：起始颜色，设置文字的主颜色
    /// Second Color：渐变色
    /// Mode：渐变模式。SingleLine表示每个四边形（如每个字符）单独做渐变；Segment表示整个网格从首顶点到末尾顶点做一次渐变。
    /// Direction：渐变方向。Vertical表示垂直方向的渐变；Horizontal表示水平方向的渐变。
    /// </summary>
    public class Gradient : BaseMeshEffect
    {
        //First Color：渐变起始颜色。
        [SerializeField] private Color32 firstColor = Color.white;
        //Second Color：渐变结束颜色
        [SerializeField] private Color32 secondColor = Color.black;
        //Mode：渐变模式。SingleLine表示每个四边形单独做渐变；Segment表示整个网格做一次渐变。
        [SerializeField] private GradientMode Mode = GradientMode.SingleLine;
        //Direction：渐变方向。Vertical垂直方向渐变；horizontal水平方向渐变。
        [SerializeField] private GradientDirection Direction = GradientDirection.Vertical;
        public override void ModifyMesh(VertexHelper vh)
        {
            // When the effect is disabled the mesh passes through unchanged and keeps the
            // graphic's own vertex colours.
            if (!IsActive())
            {
                return;
            }
            UIVertex vertex = new UIVertex();
            int Vertexcount = vh.currentVertCount;
            // SingleLine treats the mesh as consecutive groups of four vertices and gives each
            // group its own gradient, whatever its position.
            if (Mode == GradientMode.SingleLine)
            {
                for (int i = 0; i < Vertexcount; i++)
                {
                    vh.PopulateUIVertex(ref vertex, i);
                    if (Direction == GradientDirection.Vertical)
                    {
                        // The first two vertices of each group (0 and 1, 4 and 5, …) take
                        // firstColor and the other two take secondColor. For i = 0, (i - 1) % 4 is
                        // -1, so only the first test matches.
                        if (i % 4 == 0 || (i - 1) % 4 == 0)
                            vertex.color = firstColor;
                        else
                            vertex.color = secondColor;
                    }
                    else if (Direction == GradientDirection.Horizontal)
                    {
                        // Positions 0 and 3 of each group (0, 3, 4, 7, …) take firstColor here.
                        if (i % 4 == 0 || (i + 1) % 4 == 0)
                            vertex.color = firstColor;
                        else
                            vertex.color = secondColor;
                    }
                    vh.SetUIVertex(vertex, i);
                }
            }
            else if (Mode == GradientMode.Segment)
            {
                if (Vertexcount >= 4)
                {
                    UIVertex vTemp = new UIVertex();
                    vh.PopulateUIVertex(ref vTemp, 0);
                    UIVertex vTemp2 = new UIVertex();
                    vh.PopulateUIVertex(ref vTemp2, Vertexcount - 2);
                    // Vertex 0 and vertex count-2 are the reference points, and KD is their signed
                    // distance along the chosen axis.
                    float xy = (int)Direction == (int)GradientDirection.Vertical ? vTemp.position.y : vTemp.position.x;
                    float xy2 = (int)Direction == (int)GradientDirection.Vertical ? vTemp2.position.y : vTemp2.position.x;
                    float KD = xy - xy2;
                    for (int i = 0; i < Vertexcount; i++)
                    {
                        vh.PopulateUIVertex(ref vertex, i);
                        if (Direction == GradientDirection.Vertical)
                        {
                            // t is 1 at vertex 0 and 0 at the second reference. For example, with
                            // y = 20 at vertex 0 and y = -10 at the reference, KD = 30, so a
                            // vertex at y = 5 gets t = 0.5, halfway between the colours.
                            vertex.color = Color32.Lerp(secondColor, firstColor, (vertex.position.y - vTemp2.position.y) / KD);
                        }
                        else
                            vertex.color = Color32.Lerp(secondColor, firstColor, (vertex.position.x - vTemp2.position.x) / KD);
                        vh.SetUIVertex(vertex, i);
                    }
                }
            }
        }
        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="color1">First Color</param>
        /// <param name="color2">Second Color</param>
        public void SetColor(Color color1, Color color2)
        {
            this.firstColor = color1;
            this.secondColor = color2;
            // Dirtying the vertices reruns ModifyMesh so the new colours appear.
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }
        /// <summary>
        /// 设置渐变模式
        /// </summary>
        /// <param name="mode"></param>
        public void SetGradientMode(GradientMode mode)
        {
            this.Mode = mode;
        }
        /// <summary>
        /// 设置渐变方向
        /// </summary>
        /// <param name="direction">vertical or horizontal</param>
        public void SetGradientDirection(GradientDirection direction)
        {
            this.Direction = direction;
        }
    }
}
