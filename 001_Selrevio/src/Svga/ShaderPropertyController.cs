using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Svga
{
    /// <summary>
    /// Sits on each sprite object an SVGA player makes and holds that sprite's frames, which the
    /// player writes into its material. DrawFrame shows one of them on the sprite itself.
    /// </summary>
    public class ShaderPropertyController : MonoBehaviour
    {
        public List<FrameEntity> frameEntities;

        /// <summary>
        /// Sizes the sprite by scale and gives its image the frame's alpha; a frame index outside
        /// the frames changes nothing.
        /// </summary>
        public void DrawFrame(int frameIndex, float scale)
        {
            if (frameEntities == null || frameIndex < 0 || frameIndex >= frameEntities.Count)
                return;
            transform.localScale = Vector3.one * scale;
            var graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                Color color = graphic.color;
                color.a = frameEntities[frameIndex].Alpha;
                graphic.color = color;
            }
        }
    }
}
