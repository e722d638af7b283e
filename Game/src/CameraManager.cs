/*
 * Keeps a registry of cameras keyed by their GameObject's instance ID, filled and emptied by
 * CameraBehaviour; Inst points at whichever manager ran Awake last.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Inst { get; private set; }
    //所有相机的字典
    private Dictionary<int, Camera> _cameras = new Dictionary<int, Camera>();

    private void Awake()
    {
        Inst = this;
    }

    //添加相机
    public void AddCamera(Camera camera)
    {
        if(camera!=null)
        {
            var id = camera.gameObject.GetInstanceID();
            // A camera that is already registered is ignored, so repeated adds leave a single
            // entry.
            if (!_cameras.ContainsKey(id))
            {
                _cameras.Add(id, camera);
            }
        }
    }

    //取消添加相机
    public void DefCamera(Camera camera)
    {
        if (camera != null)
        {
            var id = camera.gameObject.GetInstanceID();
            if (_cameras.ContainsKey(id))
            {
                _cameras.Remove(id);
            }
        }
    }

    public void EnableAllCamera(bool isShow)
    {
    }
}
