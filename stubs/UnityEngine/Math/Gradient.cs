// The engine's colour gradient: colour keys along 0..1, read by linear blending between them.
namespace UnityEngine
{
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        public Color Evaluate(float time)
        {
            GradientColorKey[] keys = colorKeys;
            if (keys == null || keys.Length == 0) return Color.white;
            if (time <= keys[0].time) return keys[0].color;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    float span = keys[i].time - keys[i - 1].time;
                    // Alpha comes from the colour keys here; Unity reads separate alpha keys.
                    return Color.Lerp(keys[i - 1].color, keys[i].color, span <= 0f ? 1f : (time - keys[i - 1].time) / span);
                }
            }
            return keys[keys.Length - 1].color;
        }
    }
}
