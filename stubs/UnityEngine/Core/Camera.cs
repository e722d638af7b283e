// Stand-in of UnityEngine.Camera: holds its projection settings and does the projection maths
// between world and screen points (perspective or orthographic, looking along its forward axis);
// nothing is rendered.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }

        public int pixelWidth => Mathf.Max(1, Mathf.RoundToInt((targetTexture != null ? targetTexture.width : Screen.width) * rect.width));
        public int pixelHeight => Mathf.Max(1, Mathf.RoundToInt((targetTexture != null ? targetTexture.height : Screen.height) * rect.height));
        public Rect pixelRect => new Rect(0f, 0f, pixelWidth, pixelHeight);
        public float aspect => (float)pixelWidth / pixelHeight;

        // The enabled camera tagged MainCamera, as in the engine.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
                        return c;
                }
                return null;
            }
        }

        public static Camera current => null;

        public static Camera[] allCameras => System.Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.isActiveAndEnabled);

        public static int allCamerasCount => allCameras.Length;

        // Half the view's height and width at a distance of one along the forward axis.
        private Vector2 HalfExtentsAt(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector2 half = HalfExtentsAt(local.z);
            if (half.x == 0f || half.y == 0f)
                return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, local.z);
            return new Vector3((local.x / half.x * 0.5f + 0.5f) * pixelWidth, (local.y / half.y * 0.5f + 0.5f) * pixelHeight, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtentsAt(position.z);
            float x = (position.x / pixelWidth - 0.5f) * 2f * half.x;
            float y = (position.y / pixelHeight - 0.5f) * 2f * half.y;
            return transform.TransformPoint(new Vector3(x, y, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);

        public void Render() { }
    }
}
