/*
 * Scene component that takes over the main camera on entering the scene. It finds the camera by
 * name, disables other non-UI cameras, switches the Cinemachine brain to manual updates and ticks
 * it from its own Update. Placing, following and activating virtual cameras are forwarded to a
 * VirtualCameraController. Whichever call needs that controller first creates it and raises
 * OnMainCameraSet.
 */
using System;
using Cinemachine;
using UnityEngine;

namespace SelveVia
{
    public class SKCamera: SKSceneComponent,ISkCamera
    {
        private Camera mCamera;

        public Camera Camera
        {
            get
            {
                return mCamera;
            }
        }

        private bool mIsCameraBlending;
        /// <summary>
        /// Copied from the brain right after each ManualUpdate in Update, and false until the first
        /// one.
        /// </summary>
        public bool IsCameraBlending => mIsCameraBlending;

        public Action OnMainCameraSet { get; set; }

        private const string MAINCAMERANAME = "UrpMainCamera";
        private const string UICAMERA_FLAG = "UICamera";
        private CinemachineVirtualCamera mMainVirtualCamera;
        public CinemachineVirtualCamera MainCV => mMainVirtualCamera;

        private CinemachineVirtualCamera mSkillVirtualCamera;
        public CinemachineVirtualCamera SkillCV => mSkillVirtualCamera;

        private CinemachineBrain mCinemachineBrain;
        public Action OnCameraSet { get; set; }

        internal override void OnEnter()
        {
            base.OnEnter();
            GetCamera();
            if (mCamera == null)
            {
                Debugger.LogError("Not find Main Camera...");
                return;
            }

            mCinemachineBrain = mCamera.GetComponent<CinemachineBrain>();
            // With ManualUpdate the brain no longer updates itself, so virtual cameras only move
            // when Update below calls ManualUpdate.
            mCinemachineBrain.m_UpdateMethod = CinemachineBrain.UpdateMethod.ManualUpdate;
            // Creates the controller up front unless a Set call already did. The field is never
            // cleared in this class, so OnMainCameraSet fires once per SKCamera.
            OnCreateCamera();
        }

        internal override void Update()
        {
            base.Update();
            if (mCinemachineBrain != null)
            {
                mCinemachineBrain.ManualUpdate();
                mIsCameraBlending = mCinemachineBrain.IsBlending;
            }
        }

        public void SetMainCameraInfo(Vector3 pos, Quaternion rot, float fov)
        {
            SetCameraInfo(EVcCameraType.MAIN, pos, rot, fov);
        }

        public void SetMainCameraFollowInfo(Transform transform, float cameraDistance)
        {
            SetCameraFollowInfo(EVcCameraType.MAIN, transform, cameraDistance);
        }

        public void SetMainCameraEnable(bool isEnable)
        {
            SetCameraEnable(EVcCameraType.MAIN, isEnable);
        }

        public void SetCameraInfo(EVcCameraType cameraType,Vector3 pos, Quaternion rot, float fov)
        {
            // Same lazy creation as the other setters: the first of these calls to arrive builds
            // and initialises the controller and raises OnMainCameraSet before applying its own
            // change.
            if (_virtualCameraController == null)
            {
                _virtualCameraController = new VirtualCameraController();
                _virtualCameraController.Init();
                OnMainCameraSet?.Invoke();
            }
            _virtualCameraController.SetCameraInfo(cameraType, pos, rot, fov);
        }

        public void SetCameraFollowInfo(EVcCameraType cameraType, Transform transform, float cameraDistance)
        {
            if (_virtualCameraController == null)
            {
                _virtualCameraController = new VirtualCameraController();
                _virtualCameraController.Init();
                OnMainCameraSet?.Invoke();
            }
            _virtualCameraController.SetCameraFollowInfo(cameraType, transform, cameraDistance);
        }

        public void SetCameraEnable(EVcCameraType cameraType, bool isEnable)
        {
            if (_virtualCameraController == null)
            {
                _virtualCameraController = new VirtualCameraController();
                _virtualCameraController.Init();
                OnMainCameraSet?.Invoke();
            }
            _virtualCameraController.SetCameraEnable(cameraType, isEnable);
        }

        public void SetCameraBrainBlendTime(float blendTime)
        {
            if (mCinemachineBrain != null)
            {
                // Writes the raw time; the brain's default blend style decides whether that time
                // is used.
                mCinemachineBrain.m_DefaultBlend.m_Time = blendTime;
            }
        }

        public float GetCameraBrainBlendTime()
        {
            if (mCinemachineBrain != null)
            {
                // BlendTime reports 0 for a cut-style default blend even if m_Time was set. With
                // no brain, this method returns 0.
                return mCinemachineBrain.m_DefaultBlend.BlendTime;
            }

            return 0;
        }

        internal override void OnLeave()
        {
        }

        void GetCamera()
        {
            // Each returned camera named UrpMainCamera is kept, and the last one wins if several
            // share the name. Any other camera is disabled unless it carries the UICamera tag.
            var cameras = UnityEngine.Object.FindObjectsByType<Camera>(FindObjectsSortMode.None);
            for (int i = 0; i < cameras.Length; i++)
            {
                if (cameras[i].name == MAINCAMERANAME)
                {
                    mCamera = cameras[i];
                    // Skipping the tag check here keeps the main camera itself from being
                    // disabled.
                    continue;
                }
                if (!cameras[i].CompareTag(UICAMERA_FLAG))
                {
                    cameras[i].enabled = false;
                }
            }
        }

        void OnCreateCamera()
        {
            if (_virtualCameraController == null)
            {
                _virtualCameraController = new VirtualCameraController();
                _virtualCameraController.Init();
                OnMainCameraSet?.Invoke();
            }
        }


        private VirtualCameraController _virtualCameraController;
    }
}
