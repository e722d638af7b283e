/*
 * Finds named URP renderer features on the current pipeline's renderer, switches them off, and
 * then lets callers switch them on and off with a reference count. Init reads the renderer's
 * non-public rendererFeatures list by reflection and registers each requested name it finds.
 * SetRenderFeature ignores any name that Init did not register. Destroy switches all registered
 * features off and forgets them.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

namespace SelveVia
{
    public interface ISkRenderPipLine
    {
        void Init(List<string> renderFeatureName);
        void Destroy();
        
        /// <summary>
        /// 这个接口需要记录引用计数，可能有别的模块需要开启这个功能
        /// 当引用计数大于0，不关闭功能，否则可能出问题
        /// </summary>
        /// <param name="renderFeatureName"></param>
        /// <param name="isEnable"></param>
        void SetRenderFeature(string renderFeatureName, bool isEnable);
    }
    
    internal class RenderPipLineManager : ISkRenderPipLine
    {
        public void Init(List<string> renderFeatureName)
        {
            // The as cast gives null when the active pipeline is not URP, which logs an error and
            // leaves nothing registered.
            var urpAsset = GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset;
            if (urpAsset == null)
            {
                Debugger.LogError("Current render pipeline is not a Universal Render Pipeline.");
                return;
            }

            var scriptableRenderer = urpAsset.scriptableRenderer;
            if (scriptableRenderer is null)
            {
                Debugger.LogError("Current render pipeline is not a Universal Render Data.");
                return;
            }
          
            // rendererFeatures is not public on ScriptableRenderer, so it is read by reflection.
            // If the property is not found, Init returns without logging anything.
            const BindingFlags bindings = BindingFlags.NonPublic | BindingFlags.Instance;
            PropertyInfo propertyInfo = typeof(ScriptableRenderer).GetProperty("rendererFeatures", bindings);
            if (propertyInfo == null)
            {
                return;
            }

            var features = propertyInfo.GetValue(scriptableRenderer) as List<ScriptableRendererFeature>;
            if (features == null)
            {
                Debugger.LogError("Current render pipeline is not a  RenderFeatures Data.");
                return;
            }

            // A null or empty list leaves earlier registrations untouched, while a non-empty list
            // replaces them.
            if (renderFeatureName != null && renderFeatureName.Count > 0)
            {
                _renderFeatureDatas.Clear();
                for (var i = 0; i < renderFeatureName.Count; i++)
                {
                    var name = renderFeatureName[i];
                    for (var j = 0; j < features.Count; j++)
                    {
                        var feature = features[j];
                        if (feature.name == name)
                        {
                            // Every feature whose name matches is switched off. Only the first
                            // feature with a given name is registered, so later features with the
                            // same name stay off and cannot be controlled.
                            feature.SetActive(false);
                            var data = new RenderFeatureData()
                            {
                                RendererFeature = feature,
                                RefCount = 0
                            };
                            if (!_renderFeatureDatas.ContainsKey(name))
                                _renderFeatureDatas.Add(name, data);
                        }
                    }
                }
            }
        }

        public void Destroy()
        {
            if (_renderFeatureDatas == null || _renderFeatureDatas.Count <= 0) return;
            foreach (var v in _renderFeatureDatas)
            {
                if (v.Value != null && v.Value.RendererFeature != null)
                {
                    v.Value.RendererFeature.SetActive(false);
                    v.Value.RefCount = 0;
                }
            }
            
            _renderFeatureDatas.Clear();
        }
        
        private readonly Dictionary<string, RenderFeatureData> _renderFeatureDatas = new();
        /// <summary>
        /// Enabling increments the count and activates the feature. Disabling decrements the count
        /// and deactivates only at zero or below, then clamps the count back to 0. For example,
        /// enable, enable, disable leaves 1 and the feature on; a second disable gives 0 and turns
        /// it off; a third disable gives -1, which is clamped to 0.
        /// </summary>
        public void SetRenderFeature(string renderFeatureName, bool isEnable)
        {
            if (_renderFeatureDatas.ContainsKey(renderFeatureName))
            {
                var data = _renderFeatureDatas[renderFeatureName];
                if (data != null)
                {
                    if (isEnable)
                    {
                        ++data.RefCount;
                        data.RendererFeature.SetActive(true);
                    }
                    else
                    {
                        --data.RefCount;
                        if (data.RefCount <= 0)
                        {
                            data.RendererFeature.SetActive(false);
                            data.RefCount = 0;
                        }
                    }
                }
            }
        }

        private class RenderFeatureData
        {
            public ScriptableRendererFeature RendererFeature;
            public int RefCount;
        }
    }
}
