/*
 * Follows the same pattern as UICamChangeRenderType but selects renderer 1 at Awake. It returns
 * silently when the object has no Camera or no UniversalAdditionalCameraData. Static callers can
 * pass either an int or a CameraRenderIndex value.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class UrpCamChangeRenderType : MonoBehaviour
{
    public static UrpCamChangeRenderType _ins;
    private void Awake()
    {
        _ins = this;
        _SetCamRenderIndex(1);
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
        if (camera == null)
            return;
        var camdata = camera.GetComponent<UniversalAdditionalCameraData>();
        if(camdata == null)
        {
            return;
        }
        camdata.SetRenderer(index);
    }

    /// <summary>The renderers of the pipeline asset a camera switches between: the hall's and the game's.</summary>
    public enum CameraRenderIndex
    {
        Index1 = 1,
        IndexGame = 2,
    }

    /// <summary>
    /// Passes the enum's numeric value, so IndexGame selects renderer 2.
    /// </summary>
    public static void SetCamRenderIndex(CameraRenderIndex index) => SetCamRenderIndex((int)index);
}
