// Stand-in of Cinemachine's brain: sits on the output camera; each update it moves the camera onto
// the live virtual camera. A change of live camera blends pose and field of view over the default
// blend's time (a Cut blend is instant).
using UnityEngine;

namespace Cinemachine
{
    [System.Serializable]
    public struct CinemachineBlendDefinition
    {
        public enum Style { Cut, EaseInOut, EaseIn, EaseOut, HardIn, HardOut, Linear }

        public Style m_Style;
        public float m_Time;

        public CinemachineBlendDefinition(Style style, float time)
        {
            m_Style = style;
            m_Time = time;
        }

        public float BlendTime => m_Style == Style.Cut ? 0 : m_Time;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public enum UpdateMethod { FixedUpdate, LateUpdate, SmartUpdate, ManualUpdate }

        public UpdateMethod m_UpdateMethod = UpdateMethod.SmartUpdate;
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 2f);

        private CinemachineVirtualCamera mLive;
        private Vector3 mFromPos;
        private Quaternion mFromRot;
        private float mFromFov;
        private float mBlendTime;
        private float mBlendElapsed;

        public Camera OutputCamera => GetComponent<Camera>();

        public bool IsBlending => mLive != null && mBlendElapsed < mBlendTime;

        public void ManualUpdate()
        {
            var live = CinemachineVirtualCamera.Live();
            var cam = OutputCamera;
            if (live != mLive)
            {
                mFromPos = transform.position;
                mFromRot = transform.rotation;
                mFromFov = cam != null ? cam.fieldOfView : live != null ? live.m_Lens.FieldOfView : 60f;
                // The first live camera is taken at once; later changes blend.
                mBlendTime = mLive == null ? 0 : m_DefaultBlend.BlendTime;
                mBlendElapsed = 0;
                mLive = live;
            }
            if (mLive == null)
                return;
            mBlendElapsed += Time.deltaTime;
            float t = mBlendTime > 0 ? Mathf.Clamp01(mBlendElapsed / mBlendTime) : 1f;
            transform.position = Vector3.Lerp(mFromPos, mLive.CameraPosition(), t);
            transform.rotation = Quaternion.Slerp(mFromRot, mLive.transform.rotation, t);
            if (cam != null)
                cam.fieldOfView = Mathf.Lerp(mFromFov, mLive.m_Lens.FieldOfView, t);
        }

        private void LateUpdate()
        {
            if (m_UpdateMethod != UpdateMethod.ManualUpdate)
                ManualUpdate();
        }
    }
}
