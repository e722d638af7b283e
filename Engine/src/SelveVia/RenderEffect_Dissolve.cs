/*
 * Animates a dissolve amount on a part's renderers. InitParams reads the start value, target value
 * and fade time from three parameters and turns on the _DISSOLVE keyword on the materials.
 * StartEffect jumps straight to the target when the fade time is zero or less. Otherwise it sets
 * the start value and lets Update interpolate over time. The amount is written through one
 * MaterialPropertyBlock applied to each renderer, so the materials themselves only have the
 * keyword toggled. StopEffect sets the amount back to 0, turns the keyword off and disposes.
 */
using UnityEngine;

namespace SelveVia
{
    public class RenderEffect_Dissolve :RenderEffectBase
    {
        private const string DISSOLVE_KEY = "_DISSOLVE";
        private const string DISSOLVE_RATE_KEY = "_RateOfDissolve";
        private static readonly int RateOfDissolve = Shader.PropertyToID(DISSOLVE_RATE_KEY);

        /// <summary>
        /// Created on the first SetEffectProcess and reused on later calls; Dispose drops it.
        /// </summary>
        private MaterialPropertyBlock _materialPropertyBlock;
        /// <summary>
        /// This is the value restored on stop, and init sets it to 0.
        /// </summary>
        private float _initProcess;

        private float _fadeTime;
        private float _startProcess;
        private float _targetProcess;
        private float _processTimer;
        

        public override ERenderEffect RenderEffect => ERenderEffect.DissolveEffect;

        public override bool InitParams(System.Collections.Generic.List<Renderer> renderers, System.Collections.Generic.List<Material> matLists,EAvatarPartType partType,
            params object[] param)
        {
            if (!base.InitParams(renderers, matLists,partType, param))
            {
                return false;
            }

            // Three parameters are required: start, target and fade time in seconds, each parsed
            // from its string form.
            if (_paramObj == null || _paramObj.Length < 3)
            {
                 return false;
            }
            if (!float.TryParse(_paramObj[0].ToString(), out _startProcess))
            {
                return false;
            }
            if (!float.TryParse(_paramObj[1].ToString(), out _targetProcess))
            {
                return false;
            }
            if (!float.TryParse(_paramObj[2].ToString(), out _fadeTime))
            {
                return false;
            }

            // A negative target fails init, but the start value is not checked.
            if (_targetProcess < 0)
            {
                return false;
            }
            
            // The keyword goes on at init, not at start, and StopEffect turns it off.
            EnableMatKeyWord(true);
            _initProcess = 0;
            return true;   
        }

        public override void StartEffect()
        {
            base.StartEffect();
            // Example: a fade time of 0 sets the target at once and needs no Update work, while a
            // fade time of 2 starts from the start value and fades over two seconds.
            if (_fadeTime <= 0)
            {
                SetEffectProcess(_targetProcess);
                _enableUpdate = false;
            }
            else
            {
                SetEffectProcess(_startProcess);
                _enableUpdate = true;
            }
        }


        public override void Update()
        {
            base.Update();
            if (_enableUpdate)
            {
                // Example: start 0, target 1, fade time 2. After 0.5 s the timer is 0.5 and the
                // amount is 0.25. Mathf.Lerp clamps t at 1, so a last frame that overshoots still
                // yields the target.
                if (_processTimer < _fadeTime)
                {
                    _processTimer += Time.deltaTime;
                    float tempProcess = Mathf.Lerp(_startProcess, _targetProcess, _processTimer / _fadeTime);
                    SetEffectProcess(tempProcess);
                }
                else
                {
                    // The target is set exactly and the timer goes back to 0, so a later fade
                    // begins from zero time.
                    SetEffectProcess(_targetProcess);
                    _processTimer = 0;
                    _enableUpdate = false; 
                }
            }
        }
        
        public override void StopEffect()
        {
            // The rate is restored before Dispose, because Dispose empties the renderer list that
            // SetEffectProcess walks.
            SetEffectProcess(_initProcess);
            EnableMatKeyWord(false);
            base.StopEffect();
        }
        
        private void SetEffectProcess(float process)
        {
            if (_materialPropertyBlock == null)
            {
                _materialPropertyBlock = new MaterialPropertyBlock();
            }

            // Clear drops any other values in the block, and SetPropertyBlock replaces each
            // renderer's block, so each renderer ends up holding only the dissolve rate.
            _materialPropertyBlock.Clear();
            _materialPropertyBlock.SetFloat(RateOfDissolve, process);

            for (int i = 0; i < _renderers.Count; i++)
            {
                _renderers[i].SetPropertyBlock(_materialPropertyBlock);
            }
        }
        
        private void EnableMatKeyWord(bool isEnable)
        {
            for (int i = 0; i < _effectMaterials.Count; i++)
            {
                Material mat = _effectMaterials[i];
                if (isEnable)
                {
                    mat.EnableKeyword(DISSOLVE_KEY);
                }
                else
                {
                    mat.DisableKeyword(DISSOLVE_KEY);
                }
            }
        }

        protected override void Dispose()
        {
            // The fade state is zeroed so a later InitParams starts with a cleared timer.
            _materialPropertyBlock = null;
            _initProcess = 0;
            _fadeTime = 0;
            _startProcess = 0;
            _targetProcess = 0;
            _processTimer = 0;
            base.Dispose();
        }
    }
}
