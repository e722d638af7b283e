// Stand-in of Unity's CanvasRenderer: holds the colour, alpha, material and mesh a Graphic hands
// it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;
        private readonly List<Material> m_Materials = new List<Material>();
        private Texture m_Texture;
        private Mesh m_Mesh;

        public bool cull { get; set; }
        public bool hasPopInstruction { get; set; }
        public int materialCount
        {
            get => m_Materials.Count;
            set
            {
                while (m_Materials.Count < value) m_Materials.Add(null);
                if (m_Materials.Count > value) m_Materials.RemoveRange(value, m_Materials.Count - value);
            }
        }
        public int popMaterialCount { get; set; }
        public int absoluteDepth => 0;
        public bool hasMoved => false;
        public bool cullTransparentMesh { get; set; }
        public bool hasRectClipping { get; private set; }
        public Rect clippingRect { get; private set; }
        public Vector2 clippingSoftness { get; set; }

        public void SetColor(Color color) => m_Color = color;
        public Color GetColor() => m_Color;
        public void SetAlpha(float alpha) => m_Color.a = alpha;
        public float GetAlpha() => m_Color.a;
        public float GetInheritedAlpha() => m_Color.a;

        public void SetMaterial(Material material, int index)
        {
            if (materialCount <= index) materialCount = index + 1;
            m_Materials[index] = material;
        }

        public void SetMaterial(Material material, Texture texture)
        {
            SetMaterial(material, 0);
            m_Texture = texture;
        }

        public Material GetMaterial() => GetMaterial(0);
        public Material GetMaterial(int index) => index < m_Materials.Count ? m_Materials[index] : null;
        public void SetPopMaterial(Material material, int index) { }
        public Material GetPopMaterial(int index) => null;
        public void SetTexture(Texture texture) => m_Texture = texture;
        public void SetAlphaTexture(Texture texture) { }
        // Keeps its own copy, as the engine does: the graphics all fill one shared worker mesh.
        public void SetMesh(Mesh mesh) => m_Mesh = mesh == null ? null : new Mesh
        {
            vertices = mesh.vertices, normals = mesh.normals, uv = mesh.uv, colors = mesh.colors,
            colors32 = mesh.colors32, triangles = mesh.triangles,
        };
        public Mesh GetMesh() => m_Mesh;
        public void Clear()
        {
            m_Mesh = null;
            m_Materials.Clear();
            m_Texture = null;
        }

        public void EnableRectClipping(Rect rect)
        {
            hasRectClipping = true;
            clippingRect = rect;
        }

        public void DisableRectClipping() => hasRectClipping = false;
    }
}
