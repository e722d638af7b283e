/*
 * Registers this object's Camera with CameraManager on Start and removes it on destroy. Nothing
 * happens when there is no Camera component or no manager instance at that moment.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    private void Start()
    {
        var camera = gameObject.GetComponent<Camera>();
        if (camera != null)
        {
            if (CameraManager.Inst != null)
            {
                CameraManager.Inst.AddCamera(camera);
            }
        }
    }

    private void OnDestroy()
    {
        var camera = gameObject.GetComponent<Camera>();
        if (camera != null)
        {
            if (CameraManager.Inst != null)
            {
                CameraManager.Inst.DefCamera(camera);
            }
        }
    }
}
