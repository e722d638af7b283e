/*
 * Base for the timed parts of an act. Each has a local clock, a trigger time and an optional
 * lifetime, and reaches its entity and actor through the owning SkEntityAct. CheckTrigger enables
 * the component and calls OnTrigger once when LocalTime reaches TriggerTime. Update ends the
 * component once the lifetime is exceeded.
 */
using System.Collections.Generic;
using SelveVia;
using UnityEngine;

namespace SelveVia
{
    public abstract class SkActComponent : SKBaseComponent
    {
        private float mLocalTime = 0;
        /// <summary>
        /// Must be set before Entity or Actor is read, since both go through it.
        /// </summary>
        protected SkEntityAct mEntityAct;

        //一个组件运行的总时长
        protected float mLocalLifeTime;

        //触发运行时间
        protected float mTriggerTime;

        //技能组件是否已经触发过
        private bool mHasTriggered = false;

        public abstract ActType ActType { get; }
        internal abstract void PreLoad();
        internal abstract void GetResAsset(HashSet<string> setRes);

        internal float LocalTime
        {
            get { return mLocalTime; }
            set { mLocalTime = value; }
        }

        public Entity Entity
        {
            get { return mEntityAct.Entity; }
        }

        public SKActorEntity Actor
        {
            get { return mEntityAct.Actor; }
        }

        internal SkEntityAct EntityAct
        {
            get { return mEntityAct; }
            set { mEntityAct = value; }
        }

        [DisplayName("生命时间")]
        public float LocalLifeTime
        {
            get { return mLocalLifeTime; }
            set { mLocalLifeTime = value; }
        }

        [DisplayName("触发时间")]
        public float TriggerTime
        {
            get { return mTriggerTime; }
            set { mTriggerTime = value; }
        }

        internal override void Start()
        {
            base.Start();
            mLocalTime = 0;
            // Disabled until CheckTrigger fires, which enables it.
            Enable = false;
            mHasTriggered = false;
            LifeOver = false;
        }

        internal override void Update()
        {
            // A LocalLifeTime of 0 or less means no limit. With a lifetime of 2, the component
            // ends once LocalTime passes 2, not when it is exactly 2.
            if (LocalLifeTime > 0 && mLocalTime > LocalLifeTime)
            {
                LifeOver = true;
            }
        }

        internal void CheckTrigger()
        {
            //当前时间大于触发时间且尚未触发过
            if (LocalTime >= TriggerTime && !mHasTriggered)
            {
                // mHasTriggered keeps this to one firing per cycle. A TriggerTime of 0 fires on
                // the first check.
                Enable = true;
                mHasTriggered = true;
                OnTrigger();
            }
        }

        /// <summary>
        /// 举个例子这里可以是划火球技能到达一定的触发点
        /// </summary>
        internal virtual void OnTrigger()
        {
        }

        internal virtual void Pause()
        {
        }

        internal virtual void Restart()
        {
        }

        internal virtual void OnBreak()
        {

        }

        internal override void Destroy()
        {
            base.Destroy();
            Enable = false;
            LocalTime = 0;
            // Reset so that the component can be started and triggered again.
            mHasTriggered = false;
        }
    }
}
