// Stand-in of Unity's CanvasRenderer: holds the colour, alpha, material and mesh a Graphic hands
// it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// SetAlpha replaces only the stored colour's alpha, SetMaterial pads the material list with
    /// null slots up to its index, and DisableRectClipping keeps the last clip rect.
    /// </summary>
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;
        private readonly List<Material> m_Materials = new List<Material>();
        private Texture m_Texture;
        private Mesh m_Mesh;

        public int materialCount
        {
            get => m_Materials.Count;
            set
            {
                while (m_Materials.Count < value) m_Materials.Add(null);
                if (m_Materials.Count > value) m_Materials.RemoveRange(value, m_Materials.Count - value);
            }
        }
        public bool hasRectClipping { get; private set; }
        public Rect clippingRect { get; private set; }

        public void SetColor(Color color) => m_Color = color;
        public Color GetColor() => m_Color;
        public void SetAlpha(float alpha) => m_Color.a = alpha;

        public void SetMaterial(Material material, int index)
        {
            if (materialCount <= index) materialCount = index + 1;
            m_Materials[index] = material;
        }

        public void SetTexture(Texture texture) => m_Texture = texture;
        // Keeps its own copy, as the engine does: the graphics all fill one shared worker mesh.
        public void SetMesh(Mesh mesh) => m_Mesh = mesh == null ? null : new Mesh
        {
            vertices = mesh.vertices, normals = mesh.normals, uv = mesh.uv, colors = mesh.colors,
            colors32 = mesh.colors32, triangles = mesh.triangles,
        };
        public Mesh GetMesh() => m_Mesh;

        public void EnableRectClipping(Rect rect)
        {
            hasRectClipping = true;
            clippingRect = rect;
        }

        public void DisableRectClipping() => hasRectClipping = false;
    }
}
