// Stand-in of Unity's VertexHelper: the vertex and index lists that a Graphic fills for its mesh
// and that mesh modifiers read and change.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        private readonly List<UIVertex> m_Vertices = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public VertexHelper() { }

        public void Clear()
        {
            m_Vertices.Clear();
            m_Indices.Clear();
        }

        public int currentVertCount => m_Vertices.Count;

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_Vertices[i];

        public void SetUIVertex(UIVertex vertex, int i) => m_Vertices[i] = vertex;

        // Puts the lists into the mesh: positions, colours, first UVs and triangles.
        public void FillMesh(Mesh mesh)
        {
            if (m_Vertices.Count >= 65000)
                throw new ArgumentException("Mesh can not have more than 65000 vertices");
            mesh.Clear();
            // Unlike Unity, whose FillMesh also writes normals, tangents and the uv1 to uv3
            // channels and recalculates bounds, this stub writes only positions, colours, the xy
            // of uv0 and the triangles, so anything read from the other channels comes back empty.
            mesh.vertices = m_Vertices.ConvertAll(v => v.position).ToArray();
            mesh.colors32 = m_Vertices.ConvertAll(v => v.color).ToArray();
            mesh.uv = m_Vertices.ConvertAll(v => new Vector2(v.uv0.x, v.uv0.y)).ToArray();
            mesh.triangles = m_Indices.ToArray();
        }

        public void Dispose() => Clear();

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector4 uv2, Vector4 uv3, Vector3 normal, Vector4 tangent)
        {
            m_Vertices.Add(new UIVertex
            {
                position = position,
                color = color,
                uv0 = uv0,
                uv1 = uv1,
                uv2 = uv2,
                uv3 = uv3,
                normal = normal,
                tangent = tangent
            });
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector3 normal, Vector4 tangent) =>
            AddVert(position, color, uv0, uv1, Vector4.zero, Vector4.zero, normal, tangent);

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0) =>
            AddVert(position, color, uv0, Vector4.zero, Vector3.back, new Vector4(1f, 0f, 0f, -1f));

        public void AddVert(UIVertex v) => m_Vertices.Add(v);

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int startIndex = currentVertCount;
            for (int i = 0; i < 4; i++)
                AddVert(verts[i]);
            AddTriangle(startIndex, startIndex + 1, startIndex + 2);
            AddTriangle(startIndex + 2, startIndex + 3, startIndex);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null)
                return;
            Clear();
            m_Vertices.AddRange(verts);
            for (int i = 0; i < verts.Count; i++)
                m_Indices.Add(i);
        }

        // One vertex per index: a flat list of triangles.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null)
                return;
            stream.Clear();
            foreach (int index in m_Indices)
                stream.Add(m_Vertices[index]);
        }
    }
}
