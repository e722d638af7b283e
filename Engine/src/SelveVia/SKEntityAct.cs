/*
 * Plays an act: a timeline of SkActComponent children, described in JSON and attached to an
 * entity. LoadAndPlay or LoadAct asks ResourceManager for the act's text asset. The load callback
 * fills this object's properties from the JSON, links each component back to this act, plays it if
 * asked, and raises OnActLoaded. Each Update advances LocalTime and pushes it to every live
 * component, which checks its trigger and updates. Destroy tears the components down, fires
 * OnActFinished, detaches from the entity and returns the instance to a static pool keyed by act
 * name, which GetActInstance draws from.
 */
using fastJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    public class SkEntityAct : SKEntityComponent, ISKEntityAct
    {
        /// <summary>
        /// One pool per act name. A pool is created the first time an act of that name is freed,
        /// with a capacity of 10000 passed to MemoryPool.
        /// </summary>
        private static Dictionary<string, MemoryPool<SkEntityAct>> ActPool = new Dictionary<string, MemoryPool<SkEntityAct>>();
        public Action OnActFinished;

        private List<IEntity> mTargetList = new List<IEntity>();
        private float mLifeTime;
        private List<SkActComponent> mlistComponent = new List<SkActComponent>();

        private ResLoader mLoader;
        /// <summary>
        /// Starts true so that the first Update after the entity's resources become OK only clears
        /// this flag and skips the frame. Every Update where resources are not OK sets it back to
        /// true.
        /// </summary>
        private bool mWaitForOneFrame = true;

        public float ActSpeed = 1;

        public void LoadAndPlay()
        {
            // Any earlier loader is released before a new request, so only the latest loader is
            // kept in mLoader.
            if (mLoader != null)
            {
                mLoader.Clear();
                mLoader = null;
            }
            mLoader = ResourceManager.instance.CreateLoader(AssetType.BYTE_COLD, ActName, "ActFile", LoadPlayActFinish);
        }

        public void LoadAct()
        {
            if (mLoader != null)
            {
                mLoader.Clear();
                mLoader = null;
            }
            mLoader = ResourceManager.instance.CreateLoader(AssetType.BYTE_COLD, ActName, "ActFile", LoadActFinish);
        }

        /// <summary>
        /// Same as LoadActFinish except that Clone is told to play. A result that is not a
        /// TextAsset is ignored: the loader stays and OnActLoaded is not raised.
        /// </summary>
        private void LoadPlayActFinish(UnityEngine.Object obj)
        {
            var actAsset = obj as TextAsset;
            if (actAsset != null)
            {
                Clone(actAsset.text);
                if (mLoader != null)
                {
                    mLoader.Clear();
                    mLoader = null;
                }
                OnActLoaded?.Invoke(this);
            }
        }

        private void LoadActFinish(UnityEngine.Object obj)
        {
            var actAsset = obj as TextAsset;
            if (actAsset != null)
            {
                Clone(actAsset.text, false);
                if (mLoader != null)
                {
                    mLoader.Clear();
                    mLoader = null;
                }
                OnActLoaded?.Invoke(this);
            }
        }

        /// <summary>
        /// Empty text returns before anything changes. Old components are destroyed before
        /// FillObject overwrites the properties. A parse exception is only logged, so execution
        /// continues with whatever was filled, and ListComponent may be partial.
        /// </summary>
        private void Clone(string actStr, bool isPlay = true)
        {
            if (string.IsNullOrEmpty(actStr))
            {
                return;
            }
            DestroyActComponent();
            try
            {
                JSON.FillObject(this, actStr);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }
            // Components built from JSON have no link back to their act, so it is set here before
            // any of them plays.
            foreach (var comp in ListComponent)
            {
                comp.EntityAct = this;
            }
            if (isPlay)
                Play();
        }

        [JsonField(JsonFieldTypes.UnEditable)]
        public Action<SkEntityAct> OnActLoaded
        {
            get;
            set;
        }

        [JsonField(JsonFieldTypes.UnEditable)]
        public string ActName
        {
            get;
            set;
        }

        [JsonField(JsonFieldTypes.UnEditable)]
        public List<IEntity> TargetList
        {
            get
            {
                return mTargetList;
            }
        }

        /// <summary>
        /// Duplicates are skipped, so each target appears in the list at most once.
        /// </summary>
        public void AddTarget(IEntity entity)
        {
            Entity tempEntity = entity as Entity;
            if (mTargetList.Contains(tempEntity))
                return;
            mTargetList.Add(tempEntity);
        }

        [DisplayName("生命时间 小于等于0为循环")]
        public float LifeTime
        {
            get
            {
                return mLifeTime;
            }
            set
            {
                mLifeTime = value;
            }
        }

        [DisplayName("所有ActList")]
        [JsonField(JsonFieldTypes.HasChildren)]
        public List<SkActComponent> ListComponent
        {
            get
            {
                return mlistComponent;
            }
            set
            {
                mlistComponent = value;
            }
        }

        /// <summary>
        /// Start resets the act and its components, then time and flags are reset. If resources are
        /// not ready, the method returns with the act enabled but without clamping lifetimes or
        /// checking triggers. LifeTime above zero caps each component's lifetime. For example, with
        /// LifeTime 3, a component LocalLifeTime of 0 becomes 3, 5 becomes 3, and 2 stays 2.
        /// LifeTime of zero or less leaves component lifetimes untouched.
        /// </summary>
        public void Play()
        {
            Start();
            LocalTime = 0;
            LifeOver = false;
            Enable = true;
            if (Entity.ResStatus != ResStatus.OK)
                return;
            foreach (var act in ListComponent)
            {
                act.LocalTime = LocalTime;
                if (LifeTime > 0)
                {
                    if (act.LocalLifeTime <= 0)
                        act.LocalLifeTime = LifeTime;
                    else if (act.LocalLifeTime > LifeTime)
                        act.LocalLifeTime = LifeTime;
                }
                act.CheckTrigger();
            }
        }

        /// <summary>
        /// Play sets LifeOver back to false right after this line.
        /// </summary>
        public void RePlay()
        {
            LifeOver = true;
            Play();
        }

        [JsonField(JsonFieldTypes.UnEditable)]
        public float LocalTime
        {
            get;
            set;
        }

        [JsonField(JsonFieldTypes.UnEditable)]
        public Vector3 TargetPos
        {
            get;
            set;
        } = Vector3.zero;

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        /// <summary>
        /// Only components that are still alive get OnBreak. The act's own LifeOver is not changed.
        /// </summary>
        public void Break()
        {
            if (mlistComponent.Count > 0)
            {
                for (int i = 0; i < mlistComponent.Count; ++i)
                {
                    if (!mlistComponent[i].LifeOver)
                        mlistComponent[i].OnBreak();
                }
            }
        }

        /// <summary>
        /// Only sets the flag. It does not destroy components or fire OnActFinished; Destroy does
        /// those.
        /// </summary>
        public void Stop()
        {
            LifeOver = true;
        }

        public void AddComponent(SkActComponent comp)
        {
            comp.EntityAct = this;
            ListComponent.Add(comp);
        }

        public SkActComponent GetComponent(int nIndex)
        {
            return ListComponent[nIndex];
        }

        public int GetComponentCount()
        {
            return ListComponent.Count;
        }

        public void DelComponent(int nIndex)
        {
            ListComponent.RemoveAt(nIndex);
        }

        /// <summary>
        /// Only non-null, enabled components are destroyed. The list itself is kept.
        /// </summary>
        private void DestroyActComponent()
        {
            for (int i = 0; i < ListComponent.Count; ++i)
            {
                if (ListComponent[i] != null && ListComponent[i].Enable)
                    ListComponent[i].Destroy();
            }
        }

        internal void ClearTarget()
        {
            mTargetList.Clear();
        }

        /// <summary>
        /// Falls back to a new instance when no pool exists for the name or the pool returns null.
        /// </summary>
        public static SkEntityAct GetActInstance(string name)
        {
            if (ActPool.TryGetValue(name, out var pool))
            {
                var instance = pool.Alloc();
                if (instance != null)
                    return instance;
                else
                    return new SkEntityAct();
            }
            else
            {
                return new SkEntityAct();
            }
        }

        public static void FreeActInstance(string name, SkEntityAct act)
        {
            if (!ActPool.TryGetValue(name, out var pool))
            {
                pool = new MemoryPool<SkEntityAct>(10000);
                ActPool.Add(name, pool);
            }
            // An act with no components is not pooled, although the pool for its name is still
            // created.
            if (act.ListComponent.Count > 0)
            {
                pool.Free(act);
            }
        }

        public static void ClearPool()
        {
            ActPool.Clear();
        }

        internal override void Update()
        {
            base.Update();

            if (Entity.ResStatus != ResStatus.OK)
            {
                mWaitForOneFrame = true;
                return;
            }
            if (mWaitForOneFrame)
            {
                mWaitForOneFrame = false;
                return;
            }
            // For example, ActSpeed 2 and deltaTime 0.016 add 0.032 to LocalTime. Each live
            // component then receives the same time before its trigger check and update.
            LocalTime += ActSpeed * Time.deltaTime;
            var tempList = ListComponent;
            for (int i = 0; i < tempList.Count; ++i)
            {
                var comp = tempList[i];
                if (comp != null && !comp.LifeOver)
                {
                    comp.LocalTime = LocalTime;
                    comp.CheckTrigger();
                    if (comp.Enable)
                        comp.Update();
                }
            }
            // The comparison is strict, and LifeTime of zero or less never ends the act here.
            if (LifeTime > 0.0f && LocalTime > LifeTime)
            {
                LifeOver = true;
            }
        }

        internal override void Start()
        {
            base.Start();
            for (int i = 0; i < ListComponent.Count; ++i)
            {
                ListComponent[i].Start();
            }
        }

        private void Clear()
        {
            LocalTime = 0;
            ActSpeed = 1;
            if (mLoader != null)
            {
                mLoader.Clear();
                mLoader = null;
            }

            OnActFinished = null;
        }

        /// <summary>
        /// Components are destroyed before OnActFinished fires. Clear then resets the speed and
        /// drops the callback, so a pooled instance cannot fire a stale one. Targets and TargetPos
        /// are reset only outside the editor.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
            DestroyActComponent();
            if (OnActFinished != null)
            {
                OnActFinished();
            }
            Clear();
            Entity.RemoveComponent(this);
            FreeActInstance(ActName, this);

            if (!SkRoot.IsEditor)
            {
                ClearTarget();
                TargetPos = Vector3.zero;
            }
        }
    }
}
