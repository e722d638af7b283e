/*
 * Base for effects that act on the renderers and materials of one avatar part. The call order is
 * InitParams, then StartEffect, then Update each frame while a subclass has set _enableUpdate,
 * then StopEffect. InitParams copies its inputs and stores the raw parameters. StopEffect calls
 * Dispose, which empties this effect's copies. Subclasses call the base InitParams first and
 * return false when it does.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    public abstract class RenderEffectBase
    {
        protected List<Renderer> _renderers;
        protected List<Material> _effectMaterials = new List<Material>();
        protected object[] _paramObj;
        /// <summary>
        /// Subclasses set this when Update has timed work left; Dispose clears it.
        /// </summary>
        protected bool _enableUpdate;
        protected EAvatarPartType _avatarPartType;
        public abstract ERenderEffect RenderEffect { get; }

        public virtual bool InitParams(List<Renderer> renderers,List<Material> matList,EAvatarPartType partType, params object[] param)
        {
            _renderers = renderers != null ? new List<Renderer>(renderers) : null;
            // Materials are copied into this effect's own list. The renderer list is copied
            // as well, so Dispose clears only this effect's copy.
            _effectMaterials.Clear();
            for (int i = 0; i < matList.Count; i++)
            {
                _effectMaterials.Add(matList[i]);
            }
            
            
            // The parameters are stored even when false is returned below, but _avatarPartType is
            // set only on success.
            _paramObj = param;
            // An empty material list fails init, and _avatarPartType keeps its earlier value.
            if(_effectMaterials == null || _effectMaterials.Count <=0)
            {
                return false;
            }
            _avatarPartType = partType;
            return true;
        }

        public virtual void StartEffect()
        {
            
        }

        public virtual void Update()
        {
            
        }
        
        public virtual void StopEffect()
        {
            // The base stop only disposes, so subclasses restore material state before calling it.
            Dispose();
        }
        
        protected virtual void Dispose()
        {
            _effectMaterials.Clear();
            _renderers.Clear();
            _renderers = null;
            _paramObj = null;
            _enableUpdate = false;
        }
    }
}
