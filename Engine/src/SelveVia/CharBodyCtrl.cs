/*
 * Body controller: copies the makeup data's color into the material's tint property, and does
 * nothing while no data has been set through SetData.
 */
using UnityEngine;

namespace SelveVia
{
    public class CharBodyCtrl: CharMaterialBase
    {
        //属性ID
        static readonly int BodyColorShaderID = Shader.PropertyToID("_Tint");
        public override void ApplyParams(Material material)
        {
            if (_makeUpDataBase == null)
            {
                return;
            }
            _material = material;
            // 身体颜色
            material.SetColor(BodyColorShaderID, _makeUpDataBase.Col);
        }
    }
}
