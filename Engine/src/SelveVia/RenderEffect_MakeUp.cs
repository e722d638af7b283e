/*
 * Applies one makeup change to a part's materials. InitParams stores the makeup type from the
 * first parameter and requires at least two parameters. The real work waits until StartEffect. For
 * the stored type, it picks a controller class and fills a MakeUpDataBase with the texture, color
 * or intensity from the second and optional third parameters. It then hands that data to each
 * material whose detected type matches the slot for that makeup type. StopEffect asks the last
 * controller built to reset before the base dispose.
 */
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// Carries the values for one makeup change, and each branch fills only the fields its
    /// controller reads.
    /// </summary>
    public class MakeUpDataBase
    {
        public Texture2D Tex;
        public Color Col;
        public float intensity;
    }
    public class RenderEffect_MakeUp : RenderEffectBase
    {
        /// <summary>
        /// _makeUpType is set at init, while _charMaterial is built at StartEffect and replaced on
        /// each start that matches a type.
        /// </summary>
        private EMakeUpType _makeUpType;
        private CharMaterialBase _charMaterial;
        public override ERenderEffect RenderEffect => ERenderEffect.MakeUpEffect;

        public override bool InitParams(System.Collections.Generic.List<UnityEngine.Renderer> renderers, System.Collections.Generic.List<UnityEngine.Material> matList, EAvatarPartType partType, params object[] param)
        {
            if (!base.InitParams(renderers, matList, partType, param))
            {
                return false;
            }

            if (param == null || param.Length < 2)
            {
                return false;
            }

            // param[0] is unboxed as EMakeUpType, so a value of an unrelated type throws here
            // instead of returning false.
            _makeUpType = (EMakeUpType)param[0];
            return true;
        }

        private void SetMakeUpParamByType(EMakeUpType makeUpType, System.Collections.Generic.List<UnityEngine.Material> materials, params object[] param)
        {

            // Checked again because this runs later, at start time, using the parameters stored at
            // init.
            if (param.Length < 2)
            {
                Debugger.LogError("MakeUpType Param is not enough");
                return;
            }
            
            if (makeUpType == EMakeUpType.EYE)
            {
                //对眼睛特殊处理。需要左右眼睛贴图都改
                Texture2D tex = (Texture2D)param[1];
                var data = new MakeUpDataBase(){Tex = tex};
                _charMaterial = new CharEyeCtrl();
                _charMaterial.SetData(data);
                // Only this branch passes isEyes as true to DetectMaterialType; the single-eye
                // branches below target EyeL or EyeR.
                ApplyParams(materials,ECharMaterialType.Eye,true);
            }
            else if (makeUpType == EMakeUpType.EYEL)
            {
                Texture2D tex = (Texture2D)param[1];
                var data = new MakeUpDataBase(){Tex = tex};
                _charMaterial = new CharEyeSingleCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.EyeL);
            }else if (makeUpType == EMakeUpType.EYER)
            {
                Texture2D tex = (Texture2D)param[1];
                var data = new MakeUpDataBase(){Tex = tex};
                _charMaterial = new CharEyeSingleCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.EyeR);
            }
            else if (makeUpType == EMakeUpType.HAIR)
            {
                // Hair reads a third parameter, and param[2] must box a float exactly, since an
                // unboxing cast rejects a double or an int.
                Color tmpColor = (Color)param[1];
                float tmpIntensity = (float)param[2];
                var data = new MakeUpDataBase(){Col = tmpColor,intensity = tmpIntensity};
                _charMaterial = new CharHairCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.Hair);
            }
            else if (makeUpType == EMakeUpType.BODY)
            {
                Color color = (Color)param[1];
                var data = new MakeUpDataBase(){Col = color};
                _charMaterial = new CharBodyCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.Body);
            }
            else if (makeUpType == EMakeUpType.FACE)
            {
                Color color = (Color)param[1];
                var data = new MakeUpDataBase(){Col = color};
                _charMaterial = new CharFaceCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.Face);
            }else if (makeUpType == EMakeUpType.BLUSH)
            {
                Color color = (Color)param[1];
                var data = new MakeUpDataBase(){Col = color};
                // Blush, lipgloss and eye shadow take an optional texture as the third parameter,
                // and a null one leaves Tex unset so the controller gets only the color.
                if (param.Length >= 3)
                {
                    Texture2D tex = (Texture2D)param[2];
                    if (tex != null)
                    {
                        data.Tex = tex;
                    }
                }

                _charMaterial = new CharBlushCtrl();
                _charMaterial.SetData(data);
                // Blush, lipgloss, eye shadow, face color and face texture all target Face-type
                // materials and differ only in controller class and data.
                ApplyParams(materials,ECharMaterialType.Face);
            }else if (makeUpType == EMakeUpType.LIPGLOSS)
            {
                Color color = (Color)param[1];
                var data = new MakeUpDataBase(){Col = color};

                if (param.Length >= 3)
                {
                    Texture2D tex = (Texture2D)param[2];
                    if (tex != null)
                    {
                        data.Tex = tex;
                    }
                } 
                _charMaterial = new CharLipglossCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.Face);
            }else if (makeUpType == EMakeUpType.EYESHADOW)
            {
                Color color = (Color)param[1];
                var data = new MakeUpDataBase(){Col = color};

                if (param.Length >= 3)
                {
                    Texture2D tex = (Texture2D)param[2];
                    if (tex != null)
                    {
                        data.Tex = tex;
                    }
                } 
                _charMaterial = new CharEyeShadowCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.Face);
            }else if (makeUpType == EMakeUpType.EYEBROW)
            {
                MakeUpDataBase data  = new MakeUpDataBase();
                object obj = param[1];
                // Eyebrows and eyelashes accept either a Color or a texture in param[1]. Any other
                // value leaves Col at its default and Tex null.
                if (obj is Color)
                {
                    Color color = (Color)obj;
                    data.Col = color;
                }
                else
                {
                    // The as cast gives null instead of throwing, so a non-texture value is simply
                    // ignored.
                    Texture2D tex = param[1] as Texture2D;
                    if(tex!=null)
                        data.Tex = tex;
                }
                _charMaterial = new CharEyeBrowCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.EyeBrow);
            }else if (makeUpType == EMakeUpType.EYELASHES)
            {
                MakeUpDataBase data  = new MakeUpDataBase();
                object obj = param[1];
                if (obj is Color)
                {
                    Color color = (Color)obj;
                    data.Col = color;
                }
                else
                {
                    Texture2D tex = param[1] as Texture2D;
                    if(tex!=null)
                        data.Tex = tex;
                }
                _charMaterial = new CharEyeLashCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.EyeLash);
            }else if (makeUpType == EMakeUpType.FACETEXTURE)
            {
                // Face texture uses the same controller class as face color, but fills Tex instead
                // of Col.
                Texture2D tex = (Texture2D)param[1];
                var data = new MakeUpDataBase(){Tex = tex};
                _charMaterial = new CharFaceCtrl();
                _charMaterial.SetData(data);
                ApplyParams(materials,ECharMaterialType.Face);
            }
        }

        /// <summary>
        /// Each material is classified against this effect's part, and only those equal to type
        /// receive the values of the controller set just before this call.
        /// </summary>
        private void ApplyParams(System.Collections.Generic.List<UnityEngine.Material> materials,ECharMaterialType type,bool isEyes = false)
        {
            for (int i = 0; i < materials.Count; i++)
            {
                Material mat = materials[i];
                if (CharMaterialBase.DetectMaterialType(mat,_avatarPartType,isEyes) == type)
                {
                    _charMaterial.ApplyParams(mat);
                }
            }
        }

        public override void StartEffect()
        {
            base.StartEffect();
            // The controller is built and applied here from the type and parameters stored by
            // InitParams.
            SetMakeUpParamByType(_makeUpType,_effectMaterials,_paramObj);
        }

        public override void StopEffect()
        {
            // _charMaterial is null if StartEffect never ran or its type matched no branch. Only
            // the controller from the latest start is reset.
            if (_charMaterial != null)
            {
                _charMaterial.Reset();
            }
            base.StopEffect();
        }
    }
}
