/*
 * Skill act that plays a sound on the acting entity when triggered and stops it when destroyed.
 * OnTrigger attaches the sound to the named bind point if one is set and found, and otherwise to
 * the entity's own transform. It keeps the index that AudioManager returns, and Destroy passes
 * that index back to StopFightEffect. GetResAsset adds the sound name to the caller's resource
 * set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SelveVia {
    [ActTypeName(ActType.SoundEffect)]
    [Obfuscation(Exclude = true)]
    [DisplayName("声音特效")]
    internal class SKActSoundEffect : SkActComponent {
        private string m_SoundName = null;
        public override ActType ActType
        {
            get
            {
                return ActType.SoundEffect;
            }
        }

        private string m_BindPoint = null;
        /// <summary>
        /// Passed unchanged to PlayFightEffect as the maximum distance.
        /// </summary>
        private float m_SoundMaxDistance = 0;
        private bool m_IsLoop = false;
        /// <summary>
        /// Index AudioManager returned for the last sound played; Destroy uses it to stop that
        /// sound.
        /// </summary>
        private int m_SoundIndex = 0;

        
        [DisplayName("声音名称")]
        public string SoundName
        {
            get {
                return m_SoundName;
            }
            set
            {
                m_SoundName = value;
            }
        }

        [DisplayName("声音播放绑点 没有在自身位置")]
        [JsonField(JsonFieldTypes.BindPoint)]
        public string BindPoint
        {
            get
            {
                return m_BindPoint;
            }
            set
            {
                m_BindPoint = value;
            }
        }

        [DisplayName("声音最大传播距离")]
        public float SoundMaxDistance
        {
            get
            {
                return m_SoundMaxDistance;
            }
            set
            {
                m_SoundMaxDistance = value;
            }
        }


        [DisplayName("声音是否循环")]
        public bool IsLoop
        {
            get
            {
                return m_IsLoop;
            }
            set
            {
                m_IsLoop = value;
            }
        }



        internal override void OnTrigger()
        {
            base.OnTrigger();
            // With no sound name the act does nothing.
            if (string.IsNullOrEmpty(SoundName))
                return;
            Transform attachBindPoint = Entity.GameObject.transform;
            // If the named bind point is missing, the sound falls back to the entity transform
            // instead of being skipped.
            if (!String.IsNullOrEmpty(BindPoint))
            {
                Transform bindpoint = Entity.GetBindPoint(BindPoint);
                if(bindpoint != null)
                {
                    attachBindPoint = bindpoint;
                }
            }
            if (attachBindPoint != null)
            {
                // Each trigger overwrites the stored index, so Destroy stops only the most recent
                // sound.
                m_SoundIndex = AudioManager.instance.PlayFightEffect(attachBindPoint, SoundName, SoundMaxDistance, IsLoop);
            }
            
        }

        internal override void Destroy()
        {
            if (m_SoundIndex >= 0)
            {
                AudioManager.instance.StopFightEffect(m_SoundIndex);
                m_SoundIndex = 0;
            }

            base.Destroy();
        }
        internal override void GetResAsset(HashSet<string> setRes)
        {
            if (!string.IsNullOrEmpty(SoundName))
            {
                setRes.Add(SoundName);
            }
        }

        internal override void PreLoad()
        {

        }
    }
}
