/*
 * Runs render effects (dissolve, materials blend, make-up) on the instance materials of a set of
 * renderers, and tracks running effects per avatar part. Init collects the materials through an
 * InstMaterialsController on each renderer's GameObject. StartEffect then pools any effect of the
 * same type already running on that part, reuses a pooled instance or creates a new one, and
 * registers it under the part if InitParams accepts it. Every stopped effect goes through
 * CacheEffect, which stops it and adds it to the pool. Unity's Update ticks each registered effect
 * every frame, and nothing starts until Init has found at least one material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    public class RenderEffectController : MonoBehaviour
    {
        private List<Renderer> _renderersList;
        private List<Material> _materialsList;

        /// <summary>
        /// This pool holds stopped effect instances, which GetCacheEffect hands out again by effect
        /// type.
        /// </summary>
        private List<RenderEffectBase> _cacheEffects;
        private Dictionary<EAvatarPartType, HashSet<RenderEffectBase>> _runningEffects;

        /// <summary>
        /// StopAllEffect sets the material list to null, so Init must run again before StartEffect
        /// does anything.
        /// </summary>
        private bool _IsReady => _materialsList != null && _materialsList.Count > 0;
        private bool _enableUpdate => _runningEffects != null && _runningEffects.Count > 0;

        private EAvatarPartType _curPartType;

        /// <summary>
        /// A null list is still stored, but the method returns before the materials or the part
        /// type change. The material list is cleared and rebuilt, so calling Init again does not
        /// duplicate materials.
        /// </summary>
        public void Init(List<Renderer> renderers, EAvatarPartType partType)
        {
            _renderersList = renderers;
            if (renderers == null) return;
            if (_materialsList == null)
                _materialsList = new List<Material>();
            _materialsList.Clear();
            for (var i = 0; i < _renderersList.Count; i++)
            {
                GetInstMaterials(_renderersList[i]);
            }
            _curPartType = partType;
        }

        private void GetInstMaterials(Renderer renderer)
        {
            if (renderer.gameObject == null) return;
            // The method reuses an existing controller or adds one, re-initialises it, and appends
            // its instance materials to the shared list.
            var materialsController =  renderer.gameObject.GetComponent<InstMaterialsController>();
            if (materialsController == null)
            {
                materialsController =  renderer.gameObject.AddComponent<InstMaterialsController>();
            }
            materialsController.Init(renderer.gameObject);
            var materials = materialsController.GetInstanceMats();
            if (materials.Count > 0)
            {
                for (var i = 0; i < materials.Count; i++)
                {
                    _materialsList.Add(materials[i]);
                }
            }
        }

        public void StartEffect(ERenderEffect renderEffectType, EAvatarPartType partType, params object[] param)
        {
            if (!_IsReady) return;
            // For the NONE part, every effect on the other parts is stopped and pooled first,
            // while effects already under NONE are kept.
            if (partType == EAvatarPartType.NONE)
                StopPartEffect();

            // Any effect of this type already on this part is taken out of its set and pooled, so
            // a part runs at most one effect of each type.
            var runningEffect = GetRunningEffect(renderEffectType, partType);
            if (runningEffect != null)
                CacheEffect(runningEffect);

            var effect = GetCacheEffect(renderEffectType);
            if (effect == null)
                effect = CreateEffect(renderEffectType);

            // InitParams receives the part type stored by Init, not the partType argument; the
            // argument only chooses the dictionary slot the effect is filed under.
            if (effect.InitParams(_renderersList, _materialsList, _curPartType, param))
            {
                effect.StartEffect();
                _runningEffects ??= new Dictionary<EAvatarPartType, HashSet<RenderEffectBase>>();
                if (!_runningEffects.ContainsKey(partType))
                {
                    _runningEffects.Add(partType, new HashSet<RenderEffectBase>());
                }

                _runningEffects[partType].Add(effect);
            }
            else
            {
                Debugger.LogError($"RenderEffect Init Failed {renderEffectType}");
                // A failed effect is not registered. It is stopped and returned to the pool, where
                // CacheEffect stops it again.
                effect.StopEffect();
                CacheEffect(effect);
            }
        }

        /// <summary>
        /// The NONE set is set aside during the scan, the dictionary is cleared, and that set is
        /// put back only if it still holds effects.
        /// </summary>
        private void StopPartEffect()
        {
            if (_runningEffects == null) return;
            var itor = _runningEffects.GetEnumerator();
            HashSet<RenderEffectBase> cache = null;
            while (itor.MoveNext())
            {
                if (itor.Current.Key == EAvatarPartType.NONE)
                {
                    cache = itor.Current.Value;
                    continue;
                }

                var e  = itor.Current.Value.GetEnumerator();
                while (e.MoveNext())
                {
                    if (e.Current != null)
                        CacheEffect(e.Current);
                }
            }
            _runningEffects.Clear();
            if (cache != null && cache.Count > 0)
            {
                _runningEffects[EAvatarPartType.NONE] = cache;
            }
        }

        /// <summary>
        /// Only the first effect of the given type is removed and pooled. The part's key is dropped
        /// once its set is empty, so that _enableUpdate can turn false.
        /// </summary>
        public void StopEffect(ERenderEffect renderEffectType, EAvatarPartType partType)
        {
            if (_runningEffects == null) return;
            if (_runningEffects.TryGetValue(partType, out var effects))
            {
                RenderEffectBase cache = null;
                foreach (var effect in effects)
                {
                    if (effect.RenderEffect == renderEffectType)
                    {
                        cache = effect;
                        break;
                    }
                }
                if (cache != null)
                {
                    effects.Remove(cache);
                    CacheEffect(cache);
                }

                if (effects.Count == 0)
                    _runningEffects.Remove(partType);
            }
        }

        public void StopAllEffect()
        {
            if (_runningEffects == null) return;
            foreach (var keyValuePair in _runningEffects)
            {
                foreach (var effect in keyValuePair.Value)
                {
                    CacheEffect(effect);
                }
            }
            _runningEffects.Clear();
            
            // Dropping the materials turns _IsReady false, and clearing the pool discards the
            // instances that were just stopped.
            if (_materialsList != null)
            {
                _materialsList.Clear();
                _materialsList = null;                    
            }
            if (_cacheEffects != null)
            {
                _cacheEffects.Clear();
            }
        }


        private RenderEffectBase GetCacheEffect(ERenderEffect renderEffect)
        {
            if (_cacheEffects == null) return null;
            var count = _cacheEffects.Count;
            if (count > 0)
            {
                // The search runs from the end of the pool and removes the first match it finds.
                // Null is returned when there is no match, which makes StartEffect create a new
                // instance.
                for (var i = count - 1; i >= 0; i--)
                {
                    if (_cacheEffects[i].RenderEffect == renderEffect)
                    {
                        var effect = _cacheEffects[i];
                        _cacheEffects.RemoveAt(i);
                        return effect;
                    }
                    
                }
            }
        
            return null;
        }
        
        private RenderEffectBase GetRunningEffect(ERenderEffect renderEffect, EAvatarPartType partType)
        {
            if (_runningEffects == null) return null;
            RenderEffectBase cache = null;
            if (_runningEffects.TryGetValue(partType, out var runningEffects))
            {
                var itor = runningEffects.GetEnumerator();
                while (itor.MoveNext())
                {
                    if (itor.Current.RenderEffect == renderEffect)
                    {
                        cache = itor.Current;
                        break;
                    }
                }
                // When nothing matched, cache is null, and removing null from the HashSet simply
                // returns false.
                runningEffects.Remove(cache);
            }
            return cache;
        }

        private void CacheEffect(RenderEffectBase renderEffect)
        {
            _cacheEffects ??= new List<RenderEffectBase>();
            // Stopping happens here for every effect that is pooled, so a pooled instance is
            // always inactive when it is reused.
            renderEffect.StopEffect();
            _cacheEffects.Add(renderEffect);
        }

        private RenderEffectBase CreateEffect(ERenderEffect renderEffectType)
        {
            switch (renderEffectType)
            {
                case ERenderEffect.DissolveEffect:
                    return new RenderEffect_Dissolve();
                case ERenderEffect.MaterialsBlendEffect:
                    return new RenderEffect_Blend();
                case ERenderEffect.MakeUpEffect:
                    return new RenderEffect_MakeUp();
                default:
                    // An enum value with no case throws, and that exception escapes StartEffect.
                    throw new ArgumentOutOfRangeException(nameof(renderEffectType), renderEffectType, null);
            }
        }
        
        private void Update()
        {
            if (!_enableUpdate) return;
            foreach (var table in _runningEffects)
            {
                var effects = table.Value;
                foreach (var effect in effects)
                {
                    effect.Update();
                }
            }
        }
    }
}
