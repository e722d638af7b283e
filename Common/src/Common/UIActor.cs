/*
 * Wraps one actor for UI display. SetModelRes replaces any earlier actor with a new entity in
 * SkRoot.Scene and a Character that loads its model and parts. Placement comes from SetTransInfo,
 * so that call must come first for the new entity to get the intended parent, position and
 * rotation. Character events are forwarded to delegates set through the Register methods, and the
 * model-loaded event also decides whether the actor is shown. Part edits, triggers, blend shapes
 * and effects go to the current Character or entity and do nothing when none exists, except
 * SetLayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelveVia;
using SelveVia.Utils;
using UnityEngine;

namespace Common
{
    public class UIActor
    {
        public System.Action<int> _onPartUpdated;
        public System.Action _onAllPartUpdated;
        private ICharacter _character;
        private ISKActorEntity _actorEntity;
        private System.Action<int> _onModelLoaded;
        private UnityEngine.Transform _parentTrans;
        private UnityEngine.Vector3 _localPos;
        private UnityEngine.Vector3 _localRot;
        public GameObject ActorGo => _actorEntity?.GameObject;
        public ISKActorEntity actorEntity => _actorEntity;
        /// <summary>
        /// One-shot flag: the next model load hides the actor and clears the flag.
        /// </summary>
        public bool closeVisible = false;
        /// <summary>
        /// Copy of allDataOk from the latest SetModelRes; when false, the actor stays hidden after
        /// loading.
        /// </summary>
        private bool mIsAllPartDataOK;

        public void SetTransInfo(UnityEngine.Transform parent, UnityEngine.Vector3 pos, UnityEngine.Vector3 rot)
        {
            _parentTrans = parent;
            _localPos = pos;
            _localRot = rot;
        }

        public void RegisterModelLoadedAct(System.Action<int> onModelLoaded)
        {
            _onModelLoaded = onModelLoaded;
        }

        public void RegisterPartUpdatedAct(System.Action<int> onPartUpdated)
        {
            _onPartUpdated = onPartUpdated;
        }

        public void RegisterAllPartUpdatedAct(System.Action onAllPartUpdated)
        {
        }

        public void SetModelRes(string resName, List<string> parts, List<AvatarTabData> avatarTabsList, bool allDataOk = true,
        System.Action<Dictionary<int, int>> realDicAction = null, string specialIdleClipName = null)
        {
            mIsAllPartDataOK = allDataOk;
            if (_actorEntity != null)
            {
                // The earlier entity is removed from the scene before a new one is added, so each
                // UIActor holds at most one entity.
                SkRoot.Scene.DelEntity(_actorEntity);
                _actorEntity = null;
            }

            _actorEntity = SkRoot.Scene.AddActor(resName);
            if (_parentTrans != null)
            {
                _actorEntity.GameObject.transform.SetParent(_parentTrans);
                _actorEntity.Scale = Vector3.one;
            }
            else
            {
                _actorEntity.Scale = Vector3.one;
            }
            // Zero vectors if SetTransInfo was never called.
            _actorEntity.LocalPosition = _localPos;
            _actorEntity.LocalRotation = Quaternion.Euler(_localRot);
            if (_character != null)
            {
                // The previous Character is released before a new one is built for the new entity.
                _character.Release();
            }

            _character = new Character(_actorEntity, avatarTabsList, realDicAction, specialIdleClipName);
            // All four callbacks are registered before SetModelRes starts the load on the
            // Character.
            _character.RegisterSkeletonLoaded(OnSkeletonLoaded);
            _character.RegisterModelLoaded(OnModelLoaded);
            _character.RegisterPartsUpdated(OnPartsUpdated);
            _character.RegisterAllPartsUpdateOK(OnAllPartsUpdated);
            _character.SetModelRes(resName, HandleParts(parts));
        }

        private List<string> HandleParts(List<string> parts)
        {
            // Drops duplicate names using the default string comparer, so [hair, top, hair]
            // becomes two entries; the result follows HashSet order, which is not specified to
            // match the input.
            return (new HashSet<string>(parts)).ToList();
        }

        public void AddParts(List<(string partName, string highName)> addElements, int dressId)
        {
            _character?.AddParts(addElements, dressId);
        }

        public void DelParts(List<string> delElements)
        {
            _character?.DelParts(delElements);
        }

        public void ShowParts(List<string> showParts)
        {
            _character?.ShowParts(showParts);
        }

        public void HideParts(List<string> hideParts)
        {
            _character?.HideParts(hideParts);
        }

        private void OnPartsUpdated(int dressId)
        {
            _onPartUpdated?.Invoke(dressId);
        }

        private void OnAllPartsUpdated()
        {
            _onAllPartUpdated?.Invoke();
        }

        private void OnSkeletonLoaded()
        {
        }
        /// <summary>
        /// The registered callback runs before visibility is set. With closeVisible true, the actor
        /// is hidden and the flag reset; otherwise it is shown, then hidden again if allDataOk was
        /// false.
        /// </summary>
        private void OnModelLoaded(int dressId = -1)
        {
            _onModelLoaded?.Invoke(dressId);
            if (closeVisible)
            {
                _actorEntity.Visible = false;
                closeVisible = false;
            }
            else
            {
                _actorEntity.Visible = true;
                if (!mIsAllPartDataOK)
                {
                    _actorEntity.Visible = false;
                }
            }
        }

        public void Release()
        {
            if (_actorEntity != null)
            {
                // The conditional call skips removal when SkRoot.Scene is already null.
                SkRoot.Scene?.DelEntity(_actorEntity);
                _actorEntity = null;
            }

            if (_character != null)
            {
                _character.Release();
            }
        }

        public void SetLayer(int layer)
        {
            // No null check: call only after SetModelRes has created an entity.
            GameObjectUtils.SetLayer(_actorEntity.GameObject, layer, true);
        }

        public void StartMarkUpEffect(EAvatarPartType partType, params object[] data)
        {
            if (_actorEntity != null)
            {
                // Always applies the RedRim effect to the given part, passing data through
                // unchanged.
                _actorEntity.StartEffect(partType, ERenderEffect.RedRim, data);
            }
        }

        public void SetBlendShapeWeight(string blendShapeKey, float weight, EAvatarPartType partType)
        {
            if (_actorEntity != null)
            {
                _actorEntity.SetBlendShapeWeight(blendShapeKey, weight, partType);
            }
        }

        public void SetTrigger(string trigger, EAvatarPartType partType)
        {
            if (_actorEntity != null)
            {
                // Self triggers the whole entity. Any other part type goes through the first
                // Animator under that part's GameObject, and a missing part or Animator does
                // nothing.
                if (partType == EAvatarPartType.Self)
                {
                    _actorEntity.SetTrigger(trigger);
                }
                else
                {
                    var partGo = _actorEntity.GetAvatarPartGo(partType);
                    if (partGo != null)
                    {
                        var animator = partGo.GetComponentInChildren<Animator>();
                        if (animator)
                        {
                            // Clears any pending trigger of the same name before setting it again.
                            animator.ResetTrigger(trigger);
                            animator.SetTrigger(trigger);
                        }
                    }
                }
            }
        }

        public void SetCharacter(List<string> parts, List<AvatarTabData> avatarTabsList, int dressId)
        {
            // Acts only when the held object is the concrete Character type; otherwise, including
            // before SetModelRes, nothing happens.
            if(_character is Character character)
            {
                character.SetCharacter(parts, avatarTabsList, dressId);
            }
        }
    }
}
