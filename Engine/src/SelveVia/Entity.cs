/*
 * Wraps a scene object as a root GameObject, created in the constructor and kept across scene
 * loads, with the loaded resource GameObject placed under it once loading completes. Transform,
 * layer and visibility properties write through to the root and also cache their values in
 * m-fields. SetParent reuses those cached values, and the getters fall back to them once the root
 * is gone. OnLoadRes positions the resource, builds the bind point cache, reapplies the layer,
 * notifies components, runs OnLoadPost and reapplies render visibility before it activates the
 * resource and raises OnLoadResource. Acts are SkEntityAct components kept in mListComponent, and
 * the effect entities added here are deleted in Destroy.
 */
using SelveVia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SelveVia
{
    public class Entity : GameObjectRes, IEntity
    {
        /// <summary>
        /// Shared counter for DID; each constructor increments it before reading it, so the first
        /// entity gets 1.
        /// </summary>
        internal static int mID = 0;
        public int DID { get; }
        protected int mLayer = 0;
        public int Layer
        {
            get => mLayer;
            // Goes through SetLayer, which ignores values outside 0 to 31.
            set => SetLayer(value);
        }

        protected UnityEngine.Transform mParent = null;
        public UnityEngine.Transform Parent
        {
            get => GetParent();
            set => SetParent(value);
        }

        protected string mShowName;
        public string ShowName
        {
            get => mShowName;
            set
            {
                mShowName = value;
                GameObject.name = value;
            }
        }

        protected IxsaRaScene mGameScene = null;
        public IxsaRaScene Scene
        {
            get => mGameScene;
            set => mGameScene = value;
        }
        public Entity(string name)
        {
            // GameObject is get-only and set only here, so the root created now stays the same
            // object for the entity's whole life and later holds the loaded resource.
            mID++;
            Name = name;
            DID = mID;
            GameObject = new GameObject(Name);
            UnityEngine.Object.DontDestroyOnLoad(GameObject);
        }
        public Entity()
        {
            mID++;
            DID = mID;
            GameObject = new GameObject(Name);
            UnityEngine.Object.DontDestroyOnLoad(GameObject);
        }

        #region 坐标transform
        public Vector3 Position
        {
            get { return GetPos(); }
            set { SetPos(value); }
        }
        /// <summary>
        /// Each transform setter writes the root and its m-field; getters read the root and return
        /// the field only once Unity's == null reports the root destroyed.
        /// </summary>
        protected Vector3 mPos = Vector3.zero;

        public Vector3 LocalPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }

        }
        protected Vector3 mLocalPos = Vector3.zero;

        public Quaternion Rotation
        {
            get { return GetRotation(); }
            set { SetRotation(value); }
        }
        protected Quaternion mRotation = Quaternion.identity;

        public Quaternion LocalRotation
        {
            get { return GetLocalRotation(); }
            set { SetLocalRotation(value); }

        }
        protected Quaternion mLocalRotation = Quaternion.identity;

        public Vector3 Orientation
        {
            get { return GetOrientation(); }
            set { SetOrientation(value); }
        }
        private Vector3 mOri = Vector3.forward;

        public Vector3 Scale
        {
            get { return GetScale(); }
            set { SetScale(value); }
        }
        protected Vector3 mScale = Vector3.one;

        public bool Visible
        {
            get
            {
                if (null == GameObject)
                {
                    return mVisible;
                }

                else
                {
                    // activeSelf, not activeInHierarchy, so this stays true while a parent is
                    // inactive.
                    return GameObject.activeSelf;
                }
            }
            set { SetVisible(value); }
        }

        protected bool mVisible = true;

        public bool RenderVisible
        {
            get { return mRenderVisible; }
            set
            {
                // Before the resource loads, GetRenderers finds nothing, so only mRenderVisible is
                // stored; OnLoadRes applies it later.
                var renders = GetRenderers();
                if (renders != null)
                {
                    foreach (var r in renders)
                    {
                        if (r != null)
                        {
                            r.enabled = value;
                        }
                    }
                }
                mRenderVisible = value;
            }
        }

        protected bool mRenderVisible = true;

        List<Renderer> mRenderers = new List<Renderer>();

        /// <summary>
        /// Effect entities whose lifetime follows this entity; Destroy deletes each of them.
        /// </summary>
        protected List<IEntity> mAttachEffectEntiies = new List<IEntity>();

        #region 动作播放
        public ISKEntityAct PlayAct(string name, Action onActFinished = null, float actSpeed = 1)
        {
            // GetActInstance may return an instance already holding this name, which is then
            // played as is; otherwise the name is assigned and loaded before playing. Every act
            // method sets Enable to false before AddComponent.
            var skEntityAct = SkEntityAct.GetActInstance(name);
            skEntityAct.ActSpeed = actSpeed;
            skEntityAct.OnActFinished = onActFinished;
            skEntityAct.Enable = false;
            AddComponent(skEntityAct);
            if (skEntityAct.ActName != name)
            {
                skEntityAct.ActName = name;
                skEntityAct.LoadAndPlay();
            }
            else
            {
                skEntityAct.Play();
            }
            return skEntityAct;
        }

        public ISKEntityAct PlayAct(string name, Vector3 targetPos, IEntity target, Action onActFinish = null, float actSpeed = 1)
        {
            var skEntityAct = SkEntityAct.GetActInstance(name);
            skEntityAct.OnActFinished = onActFinish;
            skEntityAct.ActSpeed = actSpeed;
            skEntityAct.Enable = false;
            AddComponent(skEntityAct);
            // A zero targetPos means no target position, so a real target at the world origin (0,
            // 0, 0) cannot be passed this way.
            if (Vector3.zero != targetPos)
            {
                skEntityAct.TargetPos = targetPos;
            }
            if (target != null)
            {
                skEntityAct.AddTarget(target);
            }
            if (skEntityAct.ActName != name)
            {
                skEntityAct.ActName = name;
                skEntityAct.LoadAndPlay();
            }
            else
            {
                skEntityAct.Play();
            }
            return skEntityAct;
        }

        public void StopAct(HashSet<string> exclude = null)
        {
            // Runs from the end so the loop stays valid if Stop removes the act from
            // mListComponent; with exclude null every act is stopped, otherwise acts whose ActName
            // is in exclude are left alone.
            for (int i = mListComponent.Count - 1; i >= 0; i--)
            {
                var act = mListComponent[i] as SkEntityAct;
                if (act != null)
                {
                    if (exclude != null)
                    {
                        if (!exclude.Contains(act.ActName))
                        {
                            act.Stop();
                        }
                    }
                    else
                    {
                        act.Stop();
                    }
                }
            }
        }

        public void BreakAllAct()
        {
            for (int i = mListComponent.Count - 1; i >= 0; i--)
            {
                var act = mListComponent[i] as SkEntityAct;
                if (act != null)
                {
                    act.Break();
                }
            }
        }

        public void BreakAct(string name)
        {
            for (int i = mListComponent.Count - 1; i >= 0; i--)
            {
                var act = mListComponent[i] as SkEntityAct;
                if (act != null)
                {
                    // Compares exact ActName; every act with that name is broken, not only the
                    // first.
                    if (act.ActName == name)
                    {
                        act.Break();
                    }
                }
            }
        }
        public void StopAct(string name)
        {
            for (int i = mListComponent.Count - 1; i >= 0; i--)
            {
                var act = mListComponent[i] as SkEntityAct;
                if (act != null)
                {
                    if (act.ActName == name)
                    {
                        act.Stop();
                    }
                }
            }
        }
        public ISKEntityAct LoadAct(string name, Action<SkEntityAct> loadedAct = null)
        {
            SkEntityAct act = null;
            act = SkEntityAct.GetActInstance(name);
            act.Enable = false;
            AddComponent(act);
            // loadedAct is stored only when a load starts; if the instance already has this name,
            // this method never wires loadedAct to it.
            if (act.ActName != name)
            {
                act.ActName = name;
                act.OnActLoaded = loadedAct;
                act.LoadAct();
            }
            return act;
        }
        #endregion
        #region 绑定点
        public Transform GetBindPoint(string name)
        {
            // Returns null until the resource status is OK. Hits are cached and misses are not, so
            // a missing name is searched again by GameObjectUtils on every call.
            if (ResStatus != SelveVia.ResStatus.OK)
            {
                return null;
            }
            if (null == GameObject)
            {
                return null;
            }
            Transform trans;
            if (mCachedBindPoints.TryGetValue(name, out trans))
            {
                return trans;
            }
            trans = GameObjectUtils.GetBindPoint(GameObject, name);
            if (trans)
            {
                mCachedBindPoints.Add(name, trans);
            }
            return trans;
        }
        #endregion

        /// <summary>
        /// 在实体上挂别的实体，并跟随这个实体的生命周期,目前只挂特效
        /// </summary>
        public IEntity AddEffectEntity(string effectName, Transform parent, Vector3 pos, Quaternion rot, Vector3 scale, Action OnResLoaded = null)
        {
            // The effect is created in SkRoot.Scene and sits under this entity only when a parent
            // is given.
            var effectEntity = SkRoot.Scene.AddEntity(effectName);
            if (parent == null)
            {
                effectEntity.Position = pos;
                effectEntity.Rotation = rot;
                effectEntity.Scale = scale;
            }
            else
            {
                // With a parent, local values are assigned before Parent; without one, world
                // values are used and the effect stays unparented.
                effectEntity.LocalPosition = pos;
                effectEntity.LocalRotation = rot;
                effectEntity.Scale = scale;
                effectEntity.Parent = parent;
            }
            effectEntity.OnLoadResource = OnResLoaded;
            // Visibility is copied once at creation; this class does not pass on later changes to
            // Visible or RenderVisible.
            effectEntity.Visible = Visible;
            effectEntity.RenderVisible = this.RenderVisible;
            effectEntity.Load(true);
            mAttachEffectEntiies.Add(effectEntity);
            return effectEntity;
        }

        public void DelEffect(IEntity entity)
        {
            // Only effects added through AddEffectEntity are deleted; any other entity is ignored.
            if (mAttachEffectEntiies.Contains(entity))
            {
                SkRoot.Scene.DelEntity(entity);
                mAttachEffectEntiies.Remove(entity);
            }
        }
        #endregion

        public UnityEngine.GameObject GameObject 
        { 
            get; 
        }
        
        public UnityEngine.GameObject ResGameObject => mResGameObject;

        /// <summary>
        /// 指定实际朝向载体
        /// </summary>
        /// <param name="transform"></param>
        public void SetRotProxy(Transform transform)
        {
            // Once set, the Rotation and Orientation setters rotate this proxy instead of the
            // root, while their getters still read the root transform.
            mRotProxy = transform;
        }
        private Transform mRotProxy = null;
        #region 坐标系
        private void SetOrientation(Vector3 ori)
        {
            // y is dropped so only yaw remains, e.g. (1, 1, 0) becomes (1, 0, 0) and the entity
            // faces +X; mRotation is rebuilt from this flattened direction.
            ori.y = 0;
            mOri = ori;
            mRotation = Quaternion.LookRotation(ori);
            if (GameObject != null)
            {
                if (mRotProxy != null)
                {
                    mRotProxy.forward = ori;
                }
                else
                {
                    GameObject.transform.forward = ori;
                }
            }
        }
        private Vector3 GetOrientation()
        {
            if (GameObject != null)
            {
                return GameObject.transform.forward;
            }
            return mOri;
        }

        private Quaternion GetRotation()
        {
            if (GameObject != null)
            {
                return GameObject.transform.rotation;
            }
            return mRotation;
        }

        private void SetRotation(Quaternion rotation)
        {
            mRotation = rotation;
            // mOri follows from the rotation, e.g. a 90° yaw gives forward (1, 0, 0), which keeps
            // Orientation's cached value in step.
            mOri = mRotation * Vector3.forward;
            if (GameObject != null)
            {
                if (mRotProxy != null)
                {
                    mRotProxy.rotation = rotation;
                }
                else
                {
                    GameObject.transform.rotation = rotation;
                }
            }
        }

        private void SetScale(Vector3 scale)
        {
            if (GameObject != null)
            {
                GameObject.transform.localScale = scale;
            }
            mScale = scale;
        }

        private Vector3 GetScale()
        {
            if (GameObject != null)
            {
                return GameObject.transform.localScale;
            }
            return mScale;
        }

        private void SetVisible(bool bVisible)
        {
            if (GameObject != null)
            {
                GameObject.SetActive(bVisible);
            }

            mVisible = bVisible;
        }

        private void SetLayer(int layer)
        {
            // Unity has 32 layers, numbered 0 to 31; any other value is ignored and the previous
            // layer stays.
            if (layer < 0 || layer > 31)
            {
                return;
            }
            mLayer = layer;
            if (GameObject != null)
            {
                GameObjectUtils.SetLayer(GameObject, mLayer, true);
            }
        }

        private Transform GetParent()
        {
            if (null != GameObject)
            {
                return GameObject.transform.parent;
            }

            return mParent;
        }

        private void SetParent(Transform parent)
        {
            mParent = parent;
            if (null != GameObject)
            {
                // SetParent first keeps the world pose, then the cached pose overrides it: cached
                // local values with a parent, cached world values with null. E.g. LocalPosition
                // (0, 1, 0) set before Parent = hand ends one unit above the hand; scale always
                // comes from mScale.
                GameObject.transform.SetParent(parent);
                if (null != mParent)
                {
                    GameObject.transform.localRotation = mLocalRotation;
                    GameObject.transform.localPosition = mLocalPos;
                }
                else
                {
                    GameObject.transform.rotation = mRotation;
                    GameObject.transform.position = mPos;
                }
                GameObject.transform.localScale = mScale;
            }
        }

        private Vector3 GetPos()
        {
            if (GameObject != null)
            {
                return GameObject.transform.position;
            }
            return mPos;
        }

        protected virtual void SetPos(Vector3 pos)
        {
            if (GameObject != null)
            {
                GameObject.transform.position = pos;
            }
            mPos = pos;
        }

        private Vector3 GetLocalPosition()
        {
            if (GameObject != null)
            {
                return GameObject.transform.localPosition;
            }
            return mLocalPos;
        }

        protected virtual void SetLocalPosition(Vector3 localPosition)
        {
            if (GameObject != null)
            {
                GameObject.transform.localPosition = localPosition;
            }
            mLocalPos = localPosition;
        }

        private Quaternion GetLocalRotation()
        {
            if (GameObject != null)
            {
                return GameObject.transform.localRotation;
            }
            return mLocalRotation;
        }

        private void SetLocalRotation(Quaternion rotation)
        {
            if (GameObject != null)
            {
                GameObject.transform.localRotation = rotation;
            }
            mLocalRotation = rotation;
        }

        protected List<Renderer> GetRenderers()
        {
            if (null != GameObject)
            {
                // The list is rebuilt on each call while the root exists; before the resource is
                // OK the lookup returns null and the list stays empty.
                mRenderers?.Clear();
                var renderers = GetUnityComponentsInChildren<Renderer>(includeInactive: true);
                if (renderers is not null)
                {
                    mRenderers = renderers.ToList();
                }
            }
            return mRenderers;
        }

        protected List<Renderer> GetRendersByPart(EAvatarPartType partType)
        {
            if (partType != EAvatarPartType.NONE)
            {
                if (null != GameObject)
                {
                    GameObject characGo = null;
                    //取出模型角色的父节点
                    var charaSettings = GetUnityComponentsInChildren<CharacterElement>();
                    if (charaSettings != null)
                    {
                        for (int i = 0; i < charaSettings.Length; i++)
                        {
                            if (charaSettings[i].enabled)
                            {
                                if (charaSettings[i].AvatarPartType == partType)
                                {
                                    characGo = charaSettings[i].gameObject;
                                    break;
                                }
                            }
                        }
                    }
                    if (characGo != null)
                    {
                        var list = new List<Renderer>();
                        var rs = characGo.GetComponentsInChildren<Renderer>(includeInactive: true);
                        foreach (var r in rs)
                        {
                            // Only the renderer's direct parent is checked: the renderer is kept
                            // when that parent has no CharacterElement or one of this part type,
                            // and dropped when it has another part type or no parent.
                            var trans = r.gameObject.transform.parent;
                            if (trans != null)
                            {
                                var charEle = trans.GetComponent<CharacterElement>();//只拿身体部件
                                if (charEle == null)
                                {
                                    list.Add(r);
                                }
                                else if (charEle.AvatarPartType == partType)
                                {
                                    list.Add(r);
                                }
                            }
                        }
                        return list;
                    }
                }
            }
            // NONE, a missing root or no matching part falls back to every renderer of the entity.
            return GetRenderers();
        }

        /// <summary>
        /// Unlike the base version, this searches the root GameObject, so anything parented under
        /// the root counts, not only the resource; it still returns null until the status is OK.
        /// </summary>
        internal override T[] GetUnityComponentsInChildren<T>(bool includeInactive = false)
        {
            if (null == GameObject)
            {
                return default;
            }
            if (mResStatus != SelveVia.ResStatus.OK)
            {
                return default;
            }
            return GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        #endregion

        /// <summary>
        /// 当实际的资源加载完成时
        /// </summary>
        /// <param name="name"></param>
        protected override void OnLoadRes(string name)
        {
            // The base sets mResGameObject only when the loaded object is a GameObject; otherwise
            // the early return below skips everything, including OnLoadResource.
            base.OnLoadRes(name);

            if (mResGameObject == null)
            {
                return;
            }
            // The resource stays inactive while it is parented, zeroed, cached and configured, and
            // is activated only after the layer and renderer state are applied; SetParent with
            // false keeps its local values, which are then reset under the root.
            mResGameObject.SetActive(false);
            mResGameObject.transform.SetParent(GameObject.transform, false);
            mResGameObject.transform.localPosition = Vector3.zero;
            mResGameObject.transform.localRotation = Quaternion.identity;
            mResGameObject.transform.localScale = Vector3.one;

            // Built before the components' OnLoadGameObject calls so they can resolve bind points.
            InitCacheBindPoint();


            SetLayer(Layer);

            foreach (var component in mListComponent)
            {
                (component as SKEntityComponent)?.OnLoadGameObject();
            }

            OnLoadPost();

            // Reapplies the stored value now that renderers exist.
            RenderVisible = mRenderVisible;

            mResGameObject.SetActive(true);

            OnLoadResource?.Invoke();
        }

        /// <summary>
        /// 资源加载之后，用于刷新一些特殊的接口等
        /// </summary>
        protected virtual void OnLoadPost()
        {

        }
        private Dictionary<string, Transform> mCachedBindPoints = new Dictionary<string, Transform>();
        private void InitCacheBindPoint()
        {
            // Keeps the first Transform returned for each name; later objects with the same name
            // are not cached.
            mCachedBindPoints.Clear();
            var trans = mResGameObject.GetComponentsInChildren<Transform>();
            foreach (var t in trans)
            {
                var n = t.name;
                if (!mCachedBindPoints.ContainsKey(n))
                {
                    mCachedBindPoints.Add(n, t);
                }
            }
        }
        public override void Update()
        {
            // Components are not updated until the resource has loaded.
            if (ResStatus != SelveVia.ResStatus.OK)
            {
                return;
            }
            base.Update();
        }

        /// <summary>
        /// 系统调用，开发人员请勿使用
        /// </summary>
        internal override void Destroy()
        {
            // Iterates backward because DelEffect removes each entry from the list. Destroying the
            // root at the end also takes its children, including the resource and anything still
            // parented under it.
            if (mAttachEffectEntiies.Count > 0)
            {
                for (int i = mAttachEffectEntiies.Count - 1; i >= 0; i--)
                {
                    DelEffect(mAttachEffectEntiies[i]);
                }
                mAttachEffectEntiies.Clear();
            }
            mRotProxy = null;
            base.Destroy();
            UnityEngine.Object.Destroy(GameObject);
        }
    }
}
