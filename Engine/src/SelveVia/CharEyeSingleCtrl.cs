/*
 * Single-eye controller: once data is set, it writes the data's texture to the iris texture
 * property, passing a null Tex through without a check.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharEyeSingleCtrl: CharMaterialBase
    {
        //属性ID
        static readonly int EyeIrisTexShaderID = Shader.PropertyToID("_IrisTex");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            
            _material = material;
            material.SetTexture(EyeIrisTexShaderID, _makeUpDataBase.Tex);
        }
    }
}
