// Stand-in of the engine's 2D and mesh renderers, particle system, 2D polygon collider, plane and
// gizmos: they hold their settings and do their geometry for real; nothing is drawn or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color { get; set; }

            public MinMaxGradient(Color color) { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        readonly MainData m_Main = new MainData();

        internal sealed class MainData
        {
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
        }

        /// <summary>A handle on the system's main settings, as the engine's module struct is.</summary>
        public struct MainModule
        {
            readonly MainData m_Data;

            internal MainModule(MainData data) { m_Data = data; }

            public MinMaxGradient startColor
            {
                get => m_Data.startColor;
                set => m_Data.startColor = value;
            }
        }

        public MainModule main => new MainModule(m_Main);
    }

    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }

        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; }

        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    /// <summary>A polygon in its object's local space; OverlapPoint tests a world point.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; } = new Vector2[0];

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            Vector2 p = new Vector2(local.x, local.y) - offset;
            bool inside = false;
            Vector2[] poly = points;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y)
                    && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        /// <summary>The sprite's rect in its texture as (xMin, yMin, xMax, yMax) in 0..1.</summary>
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            Texture2D t = sprite != null ? sprite.texture : null;
            if (t == null || t.width == 0 || t.height == 0) return new Vector4(0, 0, 1, 1);
            Rect r = sprite.rect;
            return new Vector4(r.xMin / t.width, r.yMin / t.height, r.xMax / t.width, r.yMax / t.height);
        }
    }
}

namespace UnityEngine.TextCore
{
    /// <summary>OpenType layout feature tags.</summary>
    public enum OTL_FeatureTag
    {
        liga = 1818847073,
    }
}
