/*
 * Shared base for the per-part makeup controllers. SetData stores a makeup record, each subclass's
 * ApplyParams writes that record to a material and keeps the material, and Reset drops the record
 * so later ApplyParams calls do nothing. DetectMaterialType picks the controller kind a material
 * needs from the avatar part and substrings of the material's name. It returns None for any name
 * that is not on its list.
 */
using UnityEngine;

namespace SelveVia
{
    public abstract class CharMaterialBase
    {
        /// <summary>
        /// Subclasses store the material here only after finding that data has been set.
        /// </summary>
        protected Material _material;
        protected MakeUpDataBase _makeUpDataBase;

        // 材质名包含的元素 得添加白名单
        private const string MaterialNamePart_LEye = "EyeL";
        private const string MaterialNamePart_REye = "EyeR";
        private const string MaterialNamePart_Hair = "Hair";
        private const string MaterialNamePart_Body = "Body";
        private const string MaterialNamePart_Face = "Face";
        private const string MaterialNamePart_EyeBrow = "Eyebrow";
        private const string MaterialNamePart_EyeLash = "Eyelash";

        /// <summary>
        /// 应用化妆数据
        /// </summary>
        /// <param name="material"></param>
        public abstract void ApplyParams(Material material);


        public virtual void SetData(MakeUpDataBase dataBase)
        {
            _makeUpDataBase = dataBase;
        }


        public virtual void Reset()
        {
            _makeUpDataBase = null;
        }

        /// <summary>
        /// 根据材质名 检测对应下挂的类型 只有白名单才有
        /// </summary>
        /// <returns></returns>
        public static ECharMaterialType DetectMaterialType(Material mtr, EAvatarPartType partType, bool isEyes = false)
        {
            ECharMaterialType ctrlType = ECharMaterialType.None;
            if (mtr != null)
            {
                string mtrName = mtr.name;
                if (partType == EAvatarPartType.HEAD)
                {
                    // With isEyes set, both eye substrings collapse into a single Eye type, and
                    // face, brow and lash names are not checked at all.
                    if (isEyes)
                    {
                        if (mtrName.Contains(MaterialNamePart_LEye) || mtrName.Contains(MaterialNamePart_REye))
                        {
                            ctrlType = ECharMaterialType.Eye;
                        }
                    }
                    else
                    {
                        // Check order settles overlaps: "Face_EyeL" becomes EyeL because the eye
                        // checks run first. "Head_Eyebrow" fails the earlier checks and becomes
                        // EyeBrow.
                        if (mtrName.Contains(MaterialNamePart_LEye))
                        {
                            ctrlType = ECharMaterialType.EyeL;
                        }
                        else if (mtrName.Contains(MaterialNamePart_REye))
                        {
                            ctrlType = ECharMaterialType.EyeR;
                        }
                        else if (mtrName.Contains(MaterialNamePart_Face))
                        {
                            ctrlType = ECharMaterialType.Face;
                        }
                        else if (mtrName.Contains(MaterialNamePart_EyeBrow))
                        {
                            ctrlType = ECharMaterialType.EyeBrow;
                        }
                        else if (mtrName.Contains(MaterialNamePart_EyeLash))
                        {
                            ctrlType = ECharMaterialType.EyeLash;
                        }
                    }
                }
                else if (partType == EAvatarPartType.HAIR)
                {
                    if (mtrName.Contains(MaterialNamePart_Hair))
                    {
                        ctrlType = ECharMaterialType.Hair;
                    }
                }
                else if (partType == EAvatarPartType.BODY)
                {
                    if (mtrName.Contains(MaterialNamePart_Body))
                    {
                        ctrlType = ECharMaterialType.Body;
                    }
                }
            }

            // None is also the result for a null material.
            return ctrlType;
        }
    }
}
