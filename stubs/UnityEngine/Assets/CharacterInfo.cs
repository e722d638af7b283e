// Stand-in of the engine's CharacterInfo: where a glyph sits in its font's texture.
namespace UnityEngine
{
    public struct CharacterInfo
    {
        public Vector2 uvTopLeft;
        public Vector2 uvBottomRight;
        public int minY;
    }
}
