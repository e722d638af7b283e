/*
 * Blush controller: once SetData has supplied data, it writes the stored color to the cheek color
 * property. If a texture is present, it also sets that texture as the makeup mask, and it
 * remembers the material in _material.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharBlushCtrl: CharMaterialBase
    {
        //腮红颜色属性ID
        static readonly int BlushColorShaderID = Shader.PropertyToID("_CheekColor");
        static readonly int MakeUpMaskTexShaderID = Shader.PropertyToID("_MakeUpTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            _material = material;
            // 腮红颜色
            material.SetColor(BlushColorShaderID, _makeUpDataBase.Col);
            // 遮罩图
            if (_makeUpDataBase.Tex != null)
            {
                material.SetTexture(MakeUpMaskTexShaderID, _makeUpDataBase.Tex);
            }
        }
    }
}
