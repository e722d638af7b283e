/*
 * Registry of Cinemachine virtual cameras keyed by EVcCameraType. Init rebuilds it from the
 * CVCameraHolder on the object tagged CVCameras, and the setters place, follow or toggle a
 * registered camera. Init registers only MAIN. Any call naming an unregistered type, or a camera
 * that has since been destroyed, does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Cinemachine;

namespace SelveVia
{
    public class VirtualCameraController
    {
        private Dictionary<EVcCameraType, CinemachineVirtualCamera> _virtualCameras = new();
        private const string CVCAMERA_FLAG = "CVCameras";


        public void Init()
        {
            // Clearing first lets Init run again without Add throwing on a duplicate key.
            _virtualCameras.Clear();
            var cameraObject = GameObject.FindWithTag(CVCAMERA_FLAG);
            if(cameraObject == null)
            {
                return;
            }
            var cvHolder = cameraObject.GetComponent<CVCameraHolder>();
            if(cvHolder == null)
            {
                return;
            }
            var mainCvCamera = cvHolder.MainCVCamera;
            if(mainCvCamera != null)
            {
                // The main virtual camera starts inactive and stays so until SetCameraEnable(MAIN,
                // true) activates it.
                mainCvCamera.gameObject.SetActive(false);
                _virtualCameras.Add(EVcCameraType.MAIN, mainCvCamera);
            }
        }

        public void SetCameraInfo(EVcCameraType cameraType, Vector3 pos, Quaternion rot, float fov)
        {
            if (_virtualCameras.ContainsKey(cameraType))
            {
                var virtualCamera = _virtualCameras[cameraType];
                if (virtualCamera != null)
                {
                    var transform = virtualCamera.transform;
                    transform.position = pos;
                    transform.rotation = rot;
                    // FieldOfView is the vertical angle in degrees for a perspective lens.
                    virtualCamera.m_Lens.FieldOfView = fov;
                }
            }
        }

        public void SetCameraFollowInfo(EVcCameraType cameraType, Transform target, float cameraDistance)
        {
            if (_virtualCameras.ContainsKey(cameraType))
            {
                var virtualCamera = _virtualCameras[cameraType];
                if (virtualCamera != null)
                {
                    virtualCamera.Follow = target;
                    // Distance is applied only when the camera's Body stage is a framing
                    // transposer; otherwise only Follow changes.
                    var transposer = virtualCamera.GetCinemachineComponent<CinemachineFramingTransposer>();
                    if (transposer != null)
                    {
                        transposer.m_CameraDistance = cameraDistance;
                    }
                }
            }
        }

        public void SetCameraEnable(EVcCameraType cameraType, bool isEnable)
        {
            if (_virtualCameras.ContainsKey(cameraType))
            {
                var virtualCamera = _virtualCameras[cameraType];
                if (virtualCamera != null)
                {
                    virtualCamera.gameObject.SetActive(isEnable);
                }
            }
        }
    }
}
