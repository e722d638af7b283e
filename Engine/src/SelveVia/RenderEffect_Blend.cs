/*
 * Switches a part's materials to alpha-blended transparent drawing and back again. StartEffect
 * sets SrcAlpha/OneMinusSrcAlpha blending and turns off depth writes and the CUTOFF_ON keyword. It
 * also moves each material into the Transparent queue band and sets the translucency property when
 * the shader has one. StopEffect restores One/Zero blending, depth writes and the Geometry band,
 * then disposes. The two calls also switch a named pipeline render feature on and off.
 */
using UnityEngine;

namespace SelveVia
{
    public class RenderEffect_Blend:RenderEffectBase
    {
        private const string BLEND_VALUE_KEY = "_TranslucencyScale";
        /// <summary>
        /// The property id is looked up once and shared by every instance.
        /// </summary>
        private static readonly int BlendShaderID = Shader.PropertyToID(BLEND_VALUE_KEY);
        private const string RENDER_FEATURE_NAME = "TransparentPreDepth";
        private float _targetBlend;
        public override ERenderEffect RenderEffect => ERenderEffect.MaterialsBlendEffect;

        public override bool InitParams(System.Collections.Generic.List<UnityEngine.Renderer> renderers, System.Collections.Generic.List<UnityEngine.Material> matList, EAvatarPartType partType, params object[] param)
        {
            if (!base.InitParams(renderers, matList, partType, param))
            {
                return false;
            }
            if(param == null || param.Length < 1)
            {
                return false;
            }
            // The first parameter is parsed from its string form, so 0.5f, 1 or "0.5" all work,
            // and anything unparsable fails init.
            if(!float.TryParse(param[0].ToString(),out _targetBlend))
            {
                return false;
            }
            return true;
        }
       
        public override void StartEffect()
        {
            base.StartEffect();
            for (int i = 0; i < _effectMaterials.Count; i++)
            {
                Material mat = _effectMaterials[i];
                // Only the offset within the hundred is kept. Example: queue 2005 gives 5, so the
                // material moves to 3005 (Transparent 3000 + 5).
                int renderQueue = mat.renderQueue % 100;
                mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                mat.SetInt("_ZWrite", 0);
                mat.DisableKeyword("CUTOFF_ON");
                mat.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Transparent + renderQueue;
                if (mat.HasProperty(BlendShaderID))
                {
                    // The property is set only when the shader declares it, so other shaders still
                    // get the blend-state changes.
                    mat.SetFloat(BlendShaderID, _targetBlend);
                }
            }
            // This switches a feature for the whole render pipeline, not per material.
            SkRoot.RenderPipLine.SetRenderFeature(RENDER_FEATURE_NAME,true);
        }

        public override void Update()
        {
            base.Update();
        }
        
        public override void StopEffect()
        {
            for (int i = 0; i < _effectMaterials.Count; i++)
            {
                Material mat = _effectMaterials[i];
                // The same offset rule runs in reverse: 3005 % 100 = 5 gives back 2005 (Geometry
                // 2000 + 5).
                int renderQueue = mat.renderQueue %100;
                mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                mat.SetInt("_ZWrite", 1);
                mat.DisableKeyword("CUTOFF_ON");
                mat.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Geometry + renderQueue;
                if (mat.HasProperty(BlendShaderID))
                {
                    // The translucency value goes back to 0 rather than to its value before
                    // StartEffect.
                    mat.SetFloat(BlendShaderID, 0f);
                } 
            }
            SkRoot.RenderPipLine.SetRenderFeature(RENDER_FEATURE_NAME,false);
            // Dispose runs last because it empties _effectMaterials, which the loop above walks.
            base.StopEffect();
        }
    }
}
