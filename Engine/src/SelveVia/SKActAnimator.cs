/*
 * Act component that, at trigger time, fires an animator trigger on the actor with the attack
 * animation speed set to the act's speed. It puts that speed back to 1 when the act is broken or
 * destroyed.
 */
using System.Collections.Generic;
using SelveVia;
using UnityEngine;

namespace SelveVia
{
    [ActTypeNameAttribute(ActType.AnimatorAction)]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    [DisplayName("角色动画")]
    class SKActAnimator : SkActComponent
    {
        private string m_ActionTrigger;
        private bool m_Loop;

        public override ActType ActType
        {
            get { return ActType.AnimatorAction; }
        }

        [JsonField(JsonFieldTypes.Animation)]
        [DisplayName("动画")]
        public string ActionTrigger
        {
            get { return m_ActionTrigger; }
            set { m_ActionTrigger = value; }
        }

        [DisplayName("循环")]
        public bool Loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        private bool m_AnimatorAlwaysMode = false;

        internal override void OnTrigger()
        {
            base.OnTrigger();
            if (!string.IsNullOrEmpty(ActionTrigger))
            {
                // The speed is set before the trigger so that the new animation starts at the
                // act's speed.
                Actor?.SetFloat("AttackAnimSpeed", EntityAct.ActSpeed);
                Actor?.SetTrigger(ActionTrigger);
            }
      
        }

        internal override void OnBreak()
        {
            Actor?.SetFloat("AttackAnimSpeed", 1);
            // Breaking always returns the actor to its motion state and ends the component,
            // whatever Loop is set to.
            Actor?.Reset2Motion();
            LifeOver = true;
        }

        internal override void Destroy()
        {
            // Only a looping animation is forced back to the motion state here. A non-looping one
            // is not reset.
            if (Loop)
            {
                Actor?.Reset2Motion();
            }

            Actor?.SetFloat("AttackAnimSpeed", 1);
            base.Destroy();
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {

        }

        internal override void PreLoad()
        {
        }
    }
}
