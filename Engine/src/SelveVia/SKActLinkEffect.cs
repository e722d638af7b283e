/*
 * Act component that draws a line-rendered link from a bind point on the actor to a bind point on
 * the first target. On trigger it resolves both bind points and spawns the effect under the source
 * bind point. When creation completes, a callback finds the LineRenderer, sets the two end points
 * and picks tile or stretch texturing from the distance. Each Update then moves the line ends to
 * the current bind-point positions. Destroy deletes the effect and drops the cached references. A
 * missing name, target or bind point ends the component at once.
 */
using System.Collections.Generic;
using SelveVia;
using UnityEngine;
using UnityEngine.Rendering;

namespace SelveVia
{
    [ActTypeNameAttribute(ActType.LinkEffect)]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    [DisplayName("链接特效")]
    class SKActLinkEffect : SkActComponent
    {
        private string m_ActionTrigger;
        private bool m_Loop;
        private bool m_AnimatorAlwaysMode = false;

        private string m_EffectName;
        private float m_StandardLength; //标准长度，用来判定是否运行调节颜色，调节密度
        private string m_SourceBindPoint;
        private string m_TargetBindPoint;
        private Vector3 m_SourceOffset;
        private Vector3 m_TargetOffset;
        private bool m_IsSourceToTarget = true; // 链接特效是否是由Source指向Target的

        private IEntity m_EffectEnt;
        private Transform mSourceBPTrans;
        private Transform mTargetBpTrans;

        /// <summary>
        /// Set only in SetLinkEffect. Until then UpdateLinkEffect returns early, so the line ends
        /// start moving only after the creation callback has run.
        /// </summary>
        private LineRenderer mLineRenderer;

        public override ActType ActType
        {
            get { return ActType.LinkEffect; }
        }

        [JsonField(JsonFieldTypes.PrefabAsset)]
        [DisplayName("特效名称")]
        public string EffectName
        {
            get { return m_EffectName; }
            set { m_EffectName = value; }
        }

        [DisplayName("链接方向是否是Source到Target")]
        public bool IsSourceToTarget
        {
            get { return m_IsSourceToTarget; }
            set { m_IsSourceToTarget = value; }
        }

        [DisplayName("标准长度")]
        public float StandardLength
        {
            get { return m_StandardLength; }
            set { m_StandardLength = value; }
        }

        [JsonField(JsonFieldTypes.BindPoint)]
        [DisplayName("发出方绑点")]
        public string SourceBindPoint
        {
            get { return m_SourceBindPoint; }
            set { m_SourceBindPoint = value; }
        }

        [JsonField(JsonFieldTypes.BindPoint)]
        [DisplayName("目标方绑点")]
        public string TargetBindPoint
        {
            get { return m_TargetBindPoint; }
            set { m_TargetBindPoint = value; }
        }

        [DisplayName("发出方偏移")]
        public Vector3 SourceOffset
        {
            get { return m_SourceOffset; }
            set { m_SourceOffset = value; }
        }

        [DisplayName("目标方偏移")]
        public Vector3 TargetOffset
        {
            get { return m_TargetOffset; }
            set { m_TargetOffset = value; }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();

            // No effect name or no targets: the component ends without spawning anything.
            if (string.IsNullOrEmpty(EffectName))
            {
                LifeOver = true;
                return;
            }

            if (EntityAct.TargetList == null || EntityAct.TargetList.Count == 0)
            {
                LifeOver = true;
                return;
            }

            //Sorce挂点
            mSourceBPTrans = Actor.GetBindPoint(SourceBindPoint);
            if (mSourceBPTrans == null)
            {
                Debugger.LogError($"找不到发出方绑定点 ID:{Actor.ID}:" + SourceBindPoint);
                LifeOver = true;
                return;
            }

            //Target挂点
            var targetActor = EntityAct.TargetList[0];
            mTargetBpTrans = targetActor.GetBindPoint(TargetBindPoint);
            if (mTargetBpTrans == null)
            {
                Debugger.LogError($"找不到目标绑定点 ID:{Actor.ID}" + TargetBindPoint);
                LifeOver = true;
                return;
            }

            //这里需要确保2个特效绑点创建出来，后续才能链接
            Vector3 sourcePos = mSourceBPTrans.position + SourceOffset;
            Vector3 targetPos = mTargetBpTrans.position + TargetOffset;

            // The callback captures the positions as they are at trigger time. Later frames
            // refresh them in UpdateLinkEffect.
            m_EffectEnt = Actor.AddEffectEntity(EffectName, mSourceBPTrans, sourcePos, Quaternion.identity,
                Vector3.one, () => { SetLinkEffect(sourcePos, targetPos); });
        }

        private void SetLinkEffect(Vector3 sourcePos, Vector3 targetPos)
        {
            if (m_EffectEnt == null)
            {
                return;
            }

            if (mSourceBPTrans == null || mTargetBpTrans == null)
            {
                return;
            }

            if (!(m_EffectEnt is Entity entity))
            {
                return;
            }

            // The LineRenderer may sit on any child of the spawned effect.
            mLineRenderer = entity.GetUnityComponentInChildren<LineRenderer>();

            if (mLineRenderer == null)
            {
                Debugger.LogError("找不到LineRenderer组件");
                return;
            }

            // Index 0 is the start of the line and the last index is its end, so the direction
            // decides which end gets the source. Any points in between keep the values the prefab
            // gave them.
            if (IsSourceToTarget)
            {
                mLineRenderer.SetPosition(0, sourcePos);
                mLineRenderer.SetPosition(mLineRenderer.positionCount - 1, targetPos);
            }
            else
            {
                mLineRenderer.SetPosition(0, targetPos);
                mLineRenderer.SetPosition(mLineRenderer.positionCount - 1, sourcePos);
            }

            // Example with StandardLength 5: a link 8 long tiles its texture, while a link 3 long
            // stretches one copy across it. With the default of 0, any nonzero length tiles. The
            // mode is chosen once here and is not revisited when the ends move.
            if (Vector3.Distance(sourcePos, targetPos) > StandardLength) //如果距离大于标准长度，就不伸缩
            {
                mLineRenderer.textureMode = LineTextureMode.Tile;
            }
            else //小于则拉伸
            {
                mLineRenderer.textureMode = LineTextureMode.Stretch;
            }

            // World space, so the world-coordinate end points are not shifted again by the parent
            // bind point's transform.
            mLineRenderer.useWorldSpace = true;
        }

        private void UpdateLinkEffect()
        {
            if (mLineRenderer == null)
            {
                return;
            }

            // 检查必要条件
            if (mSourceBPTrans == null || mTargetBpTrans == null)
            {
                return;
            }

            if (!(m_EffectEnt is Entity entity))
            {
                return;
            }

            // 计算实时位置
            Vector3 newSourcePos = mSourceBPTrans.position + SourceOffset;
            Vector3 newTargetPos = mTargetBpTrans.position + TargetOffset;

            // 直接更新现有LineRenderer位置（避免创建/销毁开销）
            if (IsSourceToTarget)
            {
                mLineRenderer.SetPosition(0, newSourcePos);
                mLineRenderer.SetPosition(mLineRenderer.positionCount - 1, newTargetPos);
            }
            else
            {
                mLineRenderer.SetPosition(0, newTargetPos);
                mLineRenderer.SetPosition(mLineRenderer.positionCount - 1, newSourcePos);
            }
        }

        internal override void Update()
        {
            base.Update();
            UpdateLinkEffect(); // 每帧更新链接
        }

        internal override void OnBreak()
        {

        }

        internal override void Destroy()
        {
            if (m_EffectEnt != null)
            {
                // The effect is deleted through the actor that spawned it.
                Actor.DelEffect(m_EffectEnt);
                m_EffectEnt = null;
            }
            mSourceBPTrans = null;
            mTargetBpTrans = null;
            mLineRenderer = null;
            base.Destroy();
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
            if (m_EffectName != string.Empty)
            {
                setRes.Add(m_EffectName);
            }
        }

        internal override void PreLoad()
        {

        }
    }
}
