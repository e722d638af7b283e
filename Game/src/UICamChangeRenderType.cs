/*
 * Keeps the most recently awakened instance in _ins and selects URP renderer 0 on its camera at
 * Awake. The static SetCamRenderIndex forwards to that instance and does nothing when none exists.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class UICamChangeRenderType : MonoBehaviour
{
    public static UICamChangeRenderType _ins;
    private void Awake()
    {
        _ins = this;
        _SetCamRenderIndex(0);
    }
    public static void SetCamRenderIndex(int index)
    {
        if (_ins != null)
        {
            _ins._SetCamRenderIndex(index);
        }
    }
    public void _SetCamRenderIndex(int index)
    {
        Camera camera = transform.GetComponent<Camera>();
        UniversalAdditionalCameraData camdata = camera.GetComponent<UniversalAdditionalCameraData>();
        camdata.SetRenderer(index);
    }
}
