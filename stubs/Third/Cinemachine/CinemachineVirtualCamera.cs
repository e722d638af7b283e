// Stand-in of Cinemachine's virtual camera: a pose, a lens and a follow target that the brain
// copies to its camera. All cameras here have the same priority, so the active one enabled last is
// live.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        internal static readonly List<CinemachineVirtualCamera> sActive = new List<CinemachineVirtualCamera>();

        public LensSettings m_Lens = new LensSettings { FieldOfView = 60f };
        public Transform Follow { get; set; }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            return GetComponentInChildren<T>(true);
        }

        private void OnEnable()
        {
            sActive.Remove(this);
            sActive.Add(this);
        }

        private void OnDisable()
        {
            sActive.Remove(this);
        }

        internal static CinemachineVirtualCamera Live()
        {
            for (int i = sActive.Count - 1; i >= 0; i--)
            {
                if (sActive[i] != null && sActive[i].isActiveAndEnabled)
                    return sActive[i];
            }
            return null;
        }

        /// <summary>
        /// With a follow target and a framing transposer, the camera stands the transposer's
        /// distance behind the target along its own forward.
        /// </summary>
        internal Vector3 CameraPosition()
        {
            var transposer = GetCinemachineComponent<CinemachineFramingTransposer>();
            if (Follow != null && transposer != null)
                return Follow.position - transform.forward * transposer.m_CameraDistance;
            return transform.position;
        }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour
    {
    }

    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public float m_CameraDistance = 10f;
    }
}
