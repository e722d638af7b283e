// Stand-in of the engine's LineRenderer: holds its points and settings; no line is drawn.
namespace UnityEngine
{
    public enum LineTextureMode { Stretch, Tile, DistributePerSegment, RepeatPerSegment }

    public class LineRenderer : Renderer
    {
        private Vector3[] mPositions = new Vector3[2];

        public int positionCount
        {
            get => mPositions.Length;
        }

        public LineTextureMode textureMode { get; set; }
        public bool useWorldSpace { get; set; } = true;

        public void SetPosition(int index, Vector3 position) => mPositions[index] = position;
    }
}
