using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The child of a UIEmojiText that draws its emoji: the sprites of the emoji atlas, looked up by
/// name, and one quad per emoji that the text hands over after laying itself out.
/// </summary>
public class EmojiTextSprite : MaskableGraphic
{
    [SerializeField] private Sprite[] _sprites = new Sprite[0];
    private readonly List<UIVertex> _vertices = new List<UIVertex>();

    public bool HasSpriteAtlas => _sprites != null && _sprites.Length > 0;

    public override Texture mainTexture => HasSpriteAtlas && _sprites[0].texture != null ? _sprites[0].texture : base.mainTexture;

    public Sprite GetSpriteByName(string spriteName) => Array.Find(_sprites, sprite => sprite != null && sprite.name == spriteName);

    /// <summary>Takes the emoji quads (four vertices each). The text hands them over while it is
    /// rebuilt, and has marked this child dirty after itself, so the child's mesh follows.</summary>
    public void SetVertices(List<UIVertex> vertices)
    {
        _vertices.Clear();
        _vertices.AddRange(vertices);
        SetVerticesDirty();
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        var quad = new UIVertex[4];
        for (int i = 0; i + 3 < _vertices.Count; i += 4)
        {
            _vertices.CopyTo(i, quad, 0, 4);
            vh.AddUIVertexQuad(quad);
        }
    }
}
