/*
 * Eye controller: once SetData has supplied data, it writes the data's texture to the material's
 * main texture. There is no null check, so a null Tex is passed through unchanged.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharEyeCtrl: CharMaterialBase
    {
        //属性ID
        static readonly int EyeTexShaderID = Shader.PropertyToID("_MainTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            
            _material = material;
            material.SetTexture(EyeTexShaderID, _makeUpDataBase.Tex);
        }
    }
}
