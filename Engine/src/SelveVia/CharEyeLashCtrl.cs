/*
 * Eyelash controller: sets the makeup data's texture and color on the material's main texture and
 * color properties, using the same property names and skip rules as the eyebrow controller.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharEyeLashCtrl: CharMaterialBase
    {
        static readonly int EyeBrowColorShaderID = Shader.PropertyToID("_Color");
        static readonly int EyeBrowTexShaderID = Shader.PropertyToID("_MainTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }

            _material = material;
            if (_makeUpDataBase.Tex != null)
            {
                material.SetTexture(EyeBrowTexShaderID, _makeUpDataBase.Tex);
            }
            
            // A default color (0,0,0,0) means unset, so the material keeps its color.
            if (_makeUpDataBase.Col != default)
            {
                material.SetColor(EyeBrowColorShaderID, _makeUpDataBase.Col);
            }
        }
    }
}
