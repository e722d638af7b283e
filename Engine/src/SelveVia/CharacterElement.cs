/*
 * Attaches one avatar part to a main CharacterElement and then sets up the part's MagicaCloth
 * colliders. The part is attached either by rebinding its SkinnedMeshRenderers to the main
 * skeleton or by parenting it under a named bind point. BindMain stores the main element and picks
 * the path by AttachType, and both paths end in BindDynamicBone. BindDynamicBone fills the cloth
 * collider lists (hair colliders through SetHair, then a swap by name to the main element's
 * colliders). It reports completion through bindFinished, at once when the part has no cloth and
 * through a TimerManager timer otherwise. Names resolve through the main element's ChildTrans
 * table, with this part's own ChildTrans as a fallback for bones; RemoveBind and OnDestroy clean
 * up what a binding leaves behind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace SelveVia
{
    public class CharacterElement : SerializedMonoBehaviour
    {
        private const float WAIT_CLOTH_TIME = 0.2f;
        public EAvatarPartType AvatarPartType;
        public EPartAttachType AttachType;
        public string BindPointName;
        /// <summary>
        /// Parallel to SkRenders: entry i holds the root bone name, bone names and bone weights for
        /// renderer i.
        /// </summary>
        public List<BoneInfos> BoneInfos;
        public List<SkinnedMeshRenderer> SkRenders;
        /// <summary>
        /// Name-to-Transform table read by GetBindPoint; when this element is the main body, every
        /// part resolves its bones, colliders and bind points through this table.
        /// </summary>
        public Dictionary<string, Transform> ChildTrans;
        public Transform[] LocalBonesTrans;
        public List<BindParentData> BindParentDatas;     //需要绑定其他骨骼的部件
        /// <summary>
        /// Local pose applied after the part is reparented, in both skinning and binding mode;
        /// LocalRotation holds Euler angles in degrees.
        /// </summary>
        public Vector3 LcoalPosition = Vector3.zero;
        public Vector3 LocalRotation = Vector3.zero;
        public Vector3 LocalScale = Vector3.one;
        /// <summary>
        /// Pending completion timer created by BindDynamicBone; at most one is kept per element.
        /// </summary>
        private GmTimer _timer;

        #region 公有方法
        public void BindMain(CharacterElement mainElement, Action<CharacterElement> bindFinished)
        {
            // Stored before attaching because SetHair, reached through BindDynamicBone, reads
            // _mainElement.
            _mainElement = mainElement;
            // When AttachType matches neither case, nothing is attached and bindFinished is never
            // called, but the cloth pass below still runs.
            if (AttachType == EPartAttachType.SKINING)
            {
                ToSkining(mainElement, bindFinished);
            }
            else if (AttachType == EPartAttachType.BINDING)
            {
                ToBinding(mainElement, bindFinished);
            }

            // Runs after attaching, so a part now parented under the main element has its own
            // cloth included; GetComponentsInChildren without includeInactive skips cloth on
            // inactive objects.
            MagicaCloth2.MagicaCloth[] clothes = mainElement.gameObject.GetComponentsInChildren<MagicaCloth2.MagicaCloth>();
            if (clothes != null)
            {
                foreach (var item in clothes)
                {
                    if (item.enabled == false)
                    {
                        item.enabled = true;
                    }
                }
            }
        }

        private void ToSkining(CharacterElement mainElement, Action<CharacterElement> bindFinished)
        {
            // These early returns leave the part unparented and never invoke bindFinished.
            if (SkRenders == null || SkRenders.Count < 1)
            {
                Debugger.LogError("SkinedMeshRender is null");
                return;
            }
            if (BoneInfos == null)
            {
                Debugger.LogError("Can Not Find BonesInfos");
                return;
            }
            var trs = transform;
            // The part object itself goes directly under the main element's root; only its bones
            // point into the main skeleton.
            trs.parent = mainElement.gameObject.transform;
            trs.localPosition = LcoalPosition;
            trs.localRotation = Quaternion.Euler(LocalRotation);
            trs.localScale = LocalScale;
            // A count mismatch is only logged; the loop runs to the smaller count, e.g. 3
            // renderers and 2 BoneInfos rebind renderers 0 and 1 and leave renderer 2 untouched.
            if (SkRenders.Count != BoneInfos.Count)
            {
                Debugger.LogError("ERROR!!! SkRenders.Count != BoneInfos.Count");
            }

            for (int i = 0; i < BoneInfos.Count && i < SkRenders.Count; i++)
            {
                var info = BoneInfos[i];
                var boneNames = info.BoneNames;
                var skRender = SkRenders[i];
                List<Transform> bonesTran = new List<Transform>();
                if (BindParentDatas != null && BindParentDatas.Count > 0)                     //挂接内容
                {
                    // This pass uses only BindParentDatas and mainElement, never i, so it repeats
                    // identically for every renderer index.
                    for (int j = 0; j < BindParentDatas.Count; j++)
                    {
                        var bindParentData = BindParentDatas[j];
                        var bindTransName = bindParentData.ParentTransName;               //挂接在谁身上
                        var bindParentPos = bindParentData.BindParentPos;
                        var bindParentRot = bindParentData.BindParentRot;
                        var bindParentTrans = bindParentData.BindParentTrans;             //挂接的GameObject
                        if (!string.IsNullOrEmpty(bindTransName) && bindParentTrans != null)
                        {
                            var bindTrans = mainElement.GetBindPoint(bindTransName);

                            if (bindTrans == null)                                      //同一个身体部件上，包含多个需要绑定其他骨骼的部件的特殊处理
                            {
                                // The fallback lets one attached object hang under another
                                // attached object of this same part, matched by GameObject name;
                                // if both lookups fail, bindTrans is null and the object moves to
                                // the scene root.
                                var bindTransData = BindParentDatas.Find(o => o.BindParentTrans != null && o.BindParentTrans.name == bindTransName);
                                if (bindTransData != null)
                                {
                                    bindTrans = bindTransData.BindParentTrans;
                                }
                            }

                            bindParentTrans.parent = bindTrans;
                            bindParentTrans.localPosition = bindParentPos;
                            bindParentTrans.localRotation = bindParentRot;
                            bindParentTrans.localScale = bindParentData.BindParentScale;
                            var colliderNames = bindParentData.colliderList;
                            var magicaCloth = bindParentTrans.GetComponent<MagicaCloth2.MagicaCloth>();
                            var scs = new List<MagicaCloth2.ColliderComponent>();
                            if (magicaCloth != null)
                            {
                                // scs is the cloth's own list here, so the Clear and Add calls
                                // below edit the cloth settings in place.
                                scs = magicaCloth.SerializeData.colliderCollisionConstraint.colliderList;
                            }
                            else
                            {
                                Debug.LogError(string.Format("{0} GetComponent<MagicaCloth>() == null", bindParentTrans));
                            }
                            scs.Clear();
                            if (colliderNames != null)
                            {
                                // Each name is looked up on the main element; a missing bind point
                                // is logged, while a bind point without a ColliderComponent is
                                // skipped silently.
                                foreach (var lt in colliderNames)
                                {
                                    var sct = mainElement.GetBindPoint(lt);
                                    if (sct != null)
                                    {
                                        var col = sct.GetComponent<MagicaCloth2.ColliderComponent>();
                                        if (col != null)
                                        {
                                            scs.Add(col);
                                        }
                                    }
                                    else
                                    {
                                        Debugger.LogError("CharacterSkinnedSetting GetBindPoint(" + lt + ") == null");
                                    }
                                }
                            }
                            if (magicaCloth != null)
                            {
                                magicaCloth.enabled = true;
                            }
                        }
                    }
                }
                // The root bone comes only from the main element, with no fallback to this part's
                // own transforms.
                skRender.rootBone = mainElement.GetBindPoint(info.RootBone);
                for (int j = 0; j < boneNames.Length; j++)
                {
                    // The main skeleton is tried first; a name missing there falls back to this
                    // part's own ChildTrans, e.g. an extra bone that exists only in the part.
                    var bone = mainElement.GetBindPoint(boneNames[j]);
                    if (bone != null)
                    {
                        bonesTran.Add(bone);
                    }
                    else
                    {
                        bone = GetBindPoint(boneNames[j]);
                        // The bone is added even when null so each slot keeps its index, which the
                        // bone indices inside BoneWeights refer to.
                        bonesTran.Add(bone);
                    }
                    if (bone == null)
                    {
                        Debugger.LogError("BindPoint is Null Name : " + boneNames[j]);
                    }
                }
                skRender.bones = bonesTran.ToArray();
                // Weights are written onto sharedMesh, so every renderer using that mesh gets
                // them.
                skRender.sharedMesh.boneWeights = info.BoneWeights;
            }
            BindDynamicBone(mainElement, bindFinished);

        }

        private void ToBinding(CharacterElement mainElement, Action<CharacterElement> bindFinished)
        {
            // The default parent is the main element's root; if BindPointName is set but not
            // found, bindPoint becomes null and SetParent(null) puts the part at the scene root,
            // where its local pose acts as its world pose.
            Transform bindPoint = mainElement.gameObject.transform;
            var trans = transform;
            if (!string.IsNullOrEmpty(BindPointName))
            {
                bindPoint = mainElement.GetBindPoint(BindPointName);
                if (bindPoint == null)
                {
                    Debugger.LogError("ERROR!!!can't find BindPoint = " + BindPointName);
                }
            }
            trans.SetParent(bindPoint);
            trans.localPosition = LcoalPosition;
            trans.localRotation = Quaternion.Euler(LocalRotation);
            trans.localScale = LocalScale;
            BindDynamicBone(mainElement, bindFinished);
        }
        #endregion

        #region 辅助方法


        private Transform GetBindPoint(string name)
        {
            // Returns null for unknown names; ChildTrans must be filled before any lookup,
            // including when this element is used as the main element.
            if (ChildTrans.ContainsKey(name))
            {
                return ChildTrans[name];
            }
            return null;
        }

        #region DynamicBone
        private CharacterElement _mainElement;

        private const float DELAY_TIME = 0.2f;

        public List<string> hairColliders = new List<string>();

        private void SetHair(MagicaCloth2.MagicaCloth[] magicaCloths)
        {
            // Only HAIR parts get the hairColliders list; other parts keep whatever colliders
            // their cloth already holds.
            if (magicaCloths == null || AvatarPartType != EAvatarPartType.HAIR)
            {
                return;
            }

            var list = new List<MagicaCloth2.ColliderComponent>();
            if (hairColliders != null)
            {
                foreach (var sp in hairColliders)
                {
                    // Names resolve on the main element, so hairColliders names collider objects
                    // in the main body, not in the hair.
                    var colliderPoint = _mainElement.GetBindPoint(sp);
                    if (colliderPoint != null)
                    {
                        var comp = colliderPoint.GetComponent<MagicaCloth2.ColliderComponent>();
                        if (comp != null)
                        {
                            list.Add(comp);
                        }
                        else
                        {
                            Debugger.Log("BindPoint " + sp + " ColliderComponent == null");
                        }
                    }
                    else
                    {
                        Debugger.LogError("_mainElement.GetBindPoint( " + sp + " ) == null");
                    }
                }
            }
            foreach (var cloth in magicaCloths)
            {
                // Every cloth under the hair gets the same list, which replaces its previous
                // colliders.
                cloth.SerializeData.colliderCollisionConstraint.colliderList.Clear();
                cloth.SerializeData.colliderCollisionConstraint.colliderList.AddRange(list);
                cloth.enabled = true;
            }
        }

        //延迟1帧，静等角色的捏脸骨骼调整归位后绑定服饰，再执行DynamicBone
        private void BindDynamicBone(CharacterElement mainElement, Action<CharacterElement> bindFinished)
        {
            // Renderers are switched off here; no method of this class switches them back on.
            for (int i = 0; i < SkRenders.Count; i++)
            {
                SkRenders[i].enabled = false;
            }
            var magicaCloths = GetComponentsInChildren<MagicaCloth2.MagicaCloth>();
            // Without cloth the callback runs synchronously, before BindDynamicBone returns.
            if (magicaCloths.Length == 0)
            {
                bindFinished?.Invoke(this);
                return;
            }
            // SetHair runs first, so the swap loop below also visits the hair colliders it just
            // added.
            SetHair(magicaCloths);
            for (int i = 0; i < magicaCloths.Length; i++)
            {
                List<MagicaCloth2.ColliderComponent> colliderList = magicaCloths[i].SerializeData.colliderCollisionConstraint.colliderList;
                if (colliderList != null)
                {
                    for (int p = 0; p < colliderList.Count; p++)
                    {
                        var colCom = colliderList[p];
                        if (colCom != null)
                        {
                            string colCompN = colCom.name;
                            // Finds the main-element transform named like the current collider's
                            // object; if that transform has a ColliderComponent, it replaces the
                            // entry, otherwise the entry stays as it is.
                            Transform colTran = mainElement.GetBindPoint(colCompN);
                            if (colTran != null)
                            {
                                var newColCom = colTran.GetComponent<MagicaCloth2.ColliderComponent>();
                                if (newColCom != null)
                                {
                                    colliderList[p] = newColCom;
                                }
                            }
                        }
                    }
                }
            }
            // A repeated bind hands the earlier pending timer to RemoveTimer, so only the latest
            // bindFinished is scheduled.
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
                _timer = null;
            }
            _timer = TimerManager.Instance.CreateTimer(TimerType.UNSCALED_FRAME, false, 0f, () => {
                bindFinished?.Invoke(this);
            });
        }
        #endregion

        public void RemoveBind()
        {
            // Only skinned parts move their BindParentTrans objects into the main element's
            // hierarchy, so only they are destroyed here; UnityEngine.Object.Destroy takes effect
            // at the end of the frame.
            if (AttachType == EPartAttachType.SKINING && BindParentDatas != null && BindParentDatas.Count > 0)
            {
                for (int j = 0; j < BindParentDatas.Count; j++)
                {
                    var bindParentTrans = BindParentDatas[j].BindParentTrans;
                    if (bindParentTrans != null)
                    {
                        UnityEngine.Object.Destroy(bindParentTrans.gameObject);
                    }
                }
            }
        }
        private void OnDestroy()
        {
            // Hands a still pending completion timer to TimerManager.RemoveTimer when the
            // component is destroyed.
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
                _timer = null;
            }
        }
        #endregion
    }
}
