/*
 * Inspector front end for FX_CameraBlur. Update reacts only when _isPlay changes. It finds or adds
 * FX_CameraBlur on the main camera, passes it the material and this object as the blur centre,
 * then starts or stops the effect.
 */
using UnityEngine;

public class RadialBlur : MonoBehaviour
{
    /// <summary>
    /// 径向模糊shader材质球
    /// </summary>
    [Label("材质球")]
    public Material _material;

    [Label("是否启用")]
    public bool _isPlay = false;

    [Label("模糊范围"), Range(0f, 0.1f)]
    public float _blurFactor = 0.05f;

    [Label("模糊强度"), Range(0f, 2f)]
    public float _lerpFactor = 0.5f;

    [Label("降低分辨率")]
    public int downSampleFactor = 2;

    [Label("变化时间")]
    public float _time = 0.5f;

    private bool play = false;

    private FX_CameraBlur _cameraScript;

    void Update()
    {

        if (_isPlay && !play)
        {
            play = true;
            Init();
            _cameraScript.StartAnim(true, _blurFactor, _lerpFactor, downSampleFactor, _time);
        }
        else if (!_isPlay && play)
        {
            play = false;
            Init();
            // Stopping passes isStart false, which turns the blur off at once without the
            // fade-out.
            _cameraScript.StartAnim(false, 0, _lerpFactor, downSampleFactor, _time);
        }
    }

    private void Init()
    {
        _cameraScript = Camera.main.GetComponent<FX_CameraBlur>();
        if (_cameraScript == null)
            _cameraScript = Camera.main.gameObject.AddComponent<FX_CameraBlur>();

        _cameraScript.Init(_material, gameObject);
    }
}
