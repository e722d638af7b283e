/*
 * Skill act that moves the view to a SKILL virtual camera for the hero and turns it off again on
 * break or destroy. OnTrigger goes on only when the entity's resources are OK, the actor is a HERO
 * and a camera exists; otherwise it ends its life at once. It records the camera's FOV and the
 * brain blend time, sets the blend to BlendTime, and places the virtual camera. With FreeCamera
 * the camera is placed relative to the entity; otherwise it is pulled back along the current view
 * direction by Distance. Clear disables it with BackBlendTime, and m_CameraSet makes it act only
 * once.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SelveVia
{
    [ActTypeName(ActType.VirtualCameraEffect)]
    [Obfuscation(Exclude = true)]
    [DisplayName("虚拟相机特效")]
    internal class SKActVirtualCameraEffect : SkActComponent
    {
        private bool m_FreeCamera;
        private Vector3 m_PosOffset;
        private Vector3 m_RotOffset;
        private float m_Fov;
        private float m_Distance;
        private float m_DefaultFOV;
        private float m_BlendTime = 2.0f;
        private float m_BackBlendTime = 1.0f;
        private float m_orignalBlendTime;
        private Cinemachine.CinemachineBrain m_CameraBrain;
        /// <summary>
        /// Set once the SKILL camera is enabled, so Clear does nothing for acts that returned early
        /// or were already cleared.
        /// </summary>
        private bool m_CameraSet;

        public override ActType ActType
        {
            get
            {
                return ActType.VirtualCameraEffect;
            }
        }


        [DisplayName("是否是自由相机")]
        public bool FreeCamera
        {
            get
            {
                return m_FreeCamera;
            }
            set
            {
                m_FreeCamera = value;
            }
        }


        [ActConditionDraw("FreeCamera", true)]
        [DisplayName("位置偏移")]
        public Vector3 PosOffset
        {
            get
            {
                return m_PosOffset;
            }
            set
            {
                m_PosOffset = value;
            }
        }

        [ActConditionDraw("FreeCamera", true)]
        [DisplayName("旋转偏移")]
        public Vector3 RotOffset
        {
            get
            {
                return m_RotOffset;
            }
            set
            {
                m_RotOffset = value;
            }
        }

        [DisplayName("FOV 默认和主相机相同")]
        public float FOV
        {
            get
            {
                return m_Fov;
            }
            set
            {
                m_Fov = value;
            }
        }

        [DisplayName("相机位置偏移")]
        public float Distance
        {
            get
            {
                return m_Distance;
            }
            set
            {
                m_Distance = value;
            }
        }

        [DisplayName("相机抬高过度时间")]
        public float BlendTime
        {
            get
            {
                return m_BlendTime;
            }
            set
            {
                m_BlendTime = value;
            }
        }

        [DisplayName("相机恢复过度时间")]
        public float BackBlendTime
        {
            get
            {
                return m_BackBlendTime;
            }
            set
            {
                m_BackBlendTime = value;
            }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();
            if (Entity.ResStatus != ResStatus.OK)
            {
                LifeOver = true;
                return;
            }

            if (Actor.ActorType != EActorType.HERO)
            {
                LifeOver = true;
                return;
            }

            Camera camera = SkRoot.CameraImp.Camera;
            if (camera == null)
            {
                Debugger.LogError("Can Not Find Camera!");
                LifeOver = true;
                return;
            }

            // The current FOV is captured so that a FOV of 0 can fall back to this value.
            m_DefaultFOV = camera.fieldOfView;
            m_orignalBlendTime = SkRoot.CameraImp.GetCameraBrainBlendTime();
            Transform cameraBrain = camera.gameObject.transform;
            SkRoot.CameraImp.SetCameraBrainBlendTime(BlendTime);
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;
            // Example: entity at (10,0,0) facing +X (90° about Y), scale 1, PosOffset (0,2,-3).
            // MultiplyPoint3x4 rotates the offset to (-3,2,0) and adds the position, giving
            // (7,2,0).
            if (FreeCamera)
            {
                Vector3 modelPos = Entity.Position;
                Quaternion modelRot = Entity.Rotation;
                Vector3 modelLocalScale = Entity.Scale;
                pos = Matrix4x4.TRS(modelPos, modelRot, modelLocalScale).MultiplyPoint3x4(PosOffset);
                rot = modelRot * Quaternion.Euler(RotOffset);
            }
            else
            {
                // Keeps the current camera rotation and steps back Distance units along its
                // forward; a camera at (0,5,0) looking along +Z with Distance 4 ends up at
                // (0,5,-4).
                Vector3 cameraCurPos = cameraBrain.position;
                rot = cameraBrain.rotation;
                Vector3 cameraForward = cameraBrain.forward;
                pos = cameraCurPos - cameraForward * Distance;
            }
            this.SetVirtualCamera(pos, rot);
        }

        private void SetVirtualCamera(Vector3 pos, Quaternion rot)
        {
            // A FOV of 0 means use the main camera FOV captured in OnTrigger.
            float fieldOfView = FOV == 0.0f ? m_DefaultFOV : FOV;
            SkRoot.CameraImp.SetCameraInfo(EVcCameraType.SKILL, pos, rot, fieldOfView);
            SkRoot.CameraImp.SetCameraEnable(EVcCameraType.SKILL, true);
            m_CameraSet = true;
        }

        /// <summary>
        /// Disables the SKILL camera with BackBlendTime as the blend; because of m_CameraSet, the
        /// second of two calls (OnBreak then Destroy) does nothing.
        /// </summary>
        private void Clear()
        {
            if (!m_CameraSet)
            {
                return;
            }
            m_CameraSet = false;
            SkRoot.CameraImp.SetCameraBrainBlendTime(BackBlendTime);
            SkRoot.CameraImp.SetCameraEnable(EVcCameraType.SKILL, false);
        }

        internal override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Breaking stops the actor's MaterialsBlendEffect and takes down the skill camera; Destroy
        /// does the same before the base teardown.
        /// </summary>
        internal override void OnBreak()
        {
            var ActorAni = this.Actor;
            ActorAni.StopEffect(ERenderEffect.MaterialsBlendEffect);
            Clear();
        }

        internal override void Destroy()
        {
            var ActorAni = this.Actor;
            ActorAni.StopEffect(ERenderEffect.MaterialsBlendEffect);
            Clear();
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
