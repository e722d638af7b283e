/*
 * Face controller: applies the makeup data's texture to the main texture and its color to the
 * tint, skipping whichever one is unset.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharFaceCtrl: CharMaterialBase
    {
        //属性ID
        static readonly int FaceColorShaderID = Shader.PropertyToID("_Tint");
        static readonly int FaceTexShaderID = Shader.PropertyToID("_MainTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            
            _material = material;
            if (_makeUpDataBase.Tex != null)
            {
                material.SetTexture(FaceTexShaderID, _makeUpDataBase.Tex);
            }
            
            // A color equal to default (0,0,0,0) is treated as unset, so the tint already on the
            // material stays.
            if (_makeUpDataBase.Col != default)
            {
                material.SetColor(FaceColorShaderID, _makeUpDataBase.Col);
            }
        }
    }
}
