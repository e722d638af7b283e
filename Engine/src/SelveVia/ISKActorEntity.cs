using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// An actor as the scene hands it out (SKActorEntity implements it): its avatar parts,
    /// animator and render effects.
    /// </summary>
    public interface ISKActorEntity : IEntity, IDetourSender
    {
        GameObject ResGameObject { get; }

        void AddParts(List<(string partName, string resName)> addElements, Action onPartLoaded);
        void DelParts(List<string> delElements);
        void ShowParts(List<string> showParts);
        void HideParts(List<string> hideParts);
        GameObject GetAvatarPartGo(EAvatarPartType partType);
        void RegAllPartLoadOK(Action act);
        void SetBlendShapeWeight(string blendShapeIndex, float weight, EAvatarPartType partType);

        void SetTrigger(string trigger);
        void Rebind();
        void ReplaceAnimatorAnimationClip(Dictionary<String, AnimationClip> replaceDic);

        void StartEffect(EAvatarPartType partType, ERenderEffect effectType, params object[] data);
    }
}
