/*
 * Hair controller: writes the stored color to the tint as an HDR vector, scaled by 2 to the power
 * of intensity.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharHairCtrl: CharMaterialBase
    {
        //属性ID
        static readonly int HairColorShaderID = Shader.PropertyToID("_Tint");

        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            
            _material = material;
            // 增加一个HDR亮度数值
            
            var colors = _makeUpDataBase.Col * (float)System.Math.Pow(2, _makeUpDataBase.intensity);
            // 设置颜色属性
            material.SetVector(HairColorShaderID, colors);
        }
    }
}
