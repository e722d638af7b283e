/*
 * Eye shadow controller: once data is set, it always writes the stored color to the eye shadow
 * color property. It sets the makeup mask texture only when one is provided, so a missing texture
 * leaves the previous mask on the material.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharEyeShadowCtrl: CharMaterialBase
    {
        //眼影颜色属性ID
        static readonly int EyeShadowColorShaderID = Shader.PropertyToID("_EyeShadowColor");
        static readonly int MakeUpMaskTexShaderID = Shader.PropertyToID("_MakeUpTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            _material = material;
            // 眼影颜色
            material.SetColor(EyeShadowColorShaderID, _makeUpDataBase.Col);
            // 遮罩图
            if (_makeUpDataBase.Tex != null)
            {
                material.SetTexture(MakeUpMaskTexShaderID, _makeUpDataBase.Tex);
            }
        }
    }
}
