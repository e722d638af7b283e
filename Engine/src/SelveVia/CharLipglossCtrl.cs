/*
 * Lip gloss controller: whenever data is set, it writes the stored color to the lip color
 * property. It sets the makeup mask texture only if one is provided, otherwise leaving any earlier
 * mask on the material.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharLipglossCtrl: CharMaterialBase
    {
        //唇釉颜色属性ID
        static readonly int LipglossColorShaderID = Shader.PropertyToID("_LipColor");
        static readonly int MakeUpMaskTexShaderID = Shader.PropertyToID("_MakeUpTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            _material = material;
            // 唇釉颜色
            material.SetColor(LipglossColorShaderID, _makeUpDataBase.Col);
            // 遮罩图
            if (_makeUpDataBase.Tex != null)
            {
                material.SetTexture(MakeUpMaskTexShaderID, _makeUpDataBase.Tex);
            }
        }
    }
}
