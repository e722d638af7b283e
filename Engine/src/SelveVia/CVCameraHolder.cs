using Cinemachine;
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// Sits on the scene object tagged "CVCameras" and names its main virtual camera for
    /// VirtualCameraController.
    /// </summary>
    public class CVCameraHolder : MonoBehaviour
    {
        public CinemachineVirtualCamera MainCVCamera;
    }
}
