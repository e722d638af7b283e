/*
 * Radial blur on the camera image, centred on the screen position of a target object. StartAnim
 * sets the targets, and OnRenderImage ramps the blur in, holds it for the given time, then calls
 * EndAnim to fade it out over 0.5 s. A second EndAnim turns the effect off. Each frame downsamples
 * the source, blurs it with shader pass 0 and composites it with pass 1. Init must supply the
 * material and target before StartAnim or any rendering.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FX_CameraBlur : MonoBehaviour
{
    private Material _mat;
    private GameObject _go;
    private bool _isStart = false;
    private bool _isEnd = false;
    private float _blurFactor; //模糊范围
    private float _lerpBlur; //模糊强度
    private int _downLerp;
    private float _time;
    private float _refTime;
    private float _refFactor;
    private float _refLerpBlur;
    private float _animTime;
    private float _factorPer;
    private float _lerpPer;
    private const float FRAME = 30;
    private const float ANIMTIME = 0.05f;
    private float _noiseSize = 1;
    private float _noiseAnim = 0;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (!_isStart)
            return;

        // Downsampling is a bit shift, so a 1920-wide source with _downLerp 2 blurs at 480.
        int width = source.width >> _downLerp;
        int height = source.height >> _downLerp;

        RenderTexture temp1 = RenderTexture.GetTemporary(width, height, 0, source.format);
        RenderTexture temp2 = RenderTexture.GetTemporary(width, height, 0, source.format);
        RenderTexture temp3 = RenderTexture.GetTemporary(width, height, 0, source.format);

        Graphics.Blit(source, temp1);
        _mat.SetVector("_BlurCenter", WorldToScreenPer(Camera.main, _go.transform.position));
        _mat.SetFloat("_BlurFactor", _refFactor);

        Graphics.Blit(temp1, temp2, _mat, 0);
        _mat.SetTexture("_BlurTex", temp2);
        _mat.SetFloat("_LerpFactor", _refLerpBlur);

        // _time falls to zero or below once _refTime runs out. The first time this starts the
        // fade-out, and the second time, after the fade, switches the effect off.
        if (_time <= 0)
        {
            _noiseSize = 0;
            EndAnim();
        }
        else
        {
            _refTime -= Time.deltaTime;
            _animTime -= Time.deltaTime;

            // Steps happen at most once per 1/30 s of elapsed time while _animTime lasts. With
            // ANIMTIME 0.05 that is 1.5 step sizes, so _factorPer equals (blurFactor − 0.005) /
            // 1.5, and the snap below reaches the exact target.
            if (_time - _refTime > 1 / FRAME && _animTime > 0)
            {
                _refFactor = _refFactor + _factorPer;
                _refLerpBlur += _lerpPer;
                // _noiseSize only reaches the material after EndAnim, because MatAnim ignores it
                // while _isEnd is false.
                _noiseSize += -1 / (_noiseAnim * FRAME);
                _time = _refTime;
            }
            else if (_animTime <= 0)
            {
                _refFactor = _blurFactor;
                _refLerpBlur = _lerpBlur;
                _noiseSize = 0;
                _time = _refTime;
            }
        }

        MatAnim(_noiseSize);
        Graphics.Blit(source, destination, _mat, 1);

        RenderTexture.ReleaseTemporary(temp1);
        RenderTexture.ReleaseTemporary(temp2);
        RenderTexture.ReleaseTemporary(temp3);
    }

    public void StartAnim(bool isStart, float blurFactor, float lerpBlur, int downSampleFactor, float time)
    {
        if (isStart)
        {
            // Passing false to StartAnim only clears _isStart, so the blur stops at once with no
            // fade.
            _mat.SetFloat("_TimeChage", 1);
            _isEnd = false;
            _refFactor = 0.005f;
            _refLerpBlur = 0.01f;
            _downLerp = downSampleFactor;
            _blurFactor = blurFactor;
            _lerpBlur = lerpBlur;
            _time = time;
            _refTime = time;
            _animTime = ANIMTIME;
            _factorPer = (_blurFactor - _refFactor) / (_animTime * FRAME);
            _lerpPer = (_lerpBlur - _refLerpBlur) / (_animTime * FRAME);
        }

        _isStart = isStart;
    }

    /// <summary>
    /// On the first call the fade starts: factor and lerp drop by 1/15 of their values per step
    /// over 0.5 s, and noise goes from 1 to 0. Later calls reset everything and stop rendering.
    /// </summary>
    public void EndAnim()
    {
        if (!_isEnd)
        {
            _isStart = true;
            _blurFactor = 0;
            _lerpBlur = 0;
            _time = 0.5f;
            _refTime = 0.5f;
            _animTime = 0.5f;
            _factorPer = (0 - _refFactor) / (_animTime * FRAME);
            _lerpPer = (0 - _refLerpBlur) / (_animTime * FRAME);
            _noiseSize = 1;
            _noiseAnim = _animTime;
        }
        else
        {
            _isStart = false;
            _refFactor = 0;
            _refLerpBlur = 0;
            _blurFactor = 0;
            _lerpBlur = 0;
            _factorPer = 0;
            _lerpPer = 0;
        }

        _isEnd = true;
    }

    public void MatAnim(float size)
    {
        if (!_isEnd)
            return;

        if (size < 0)
            size = 0;

        _mat.SetFloat("_TimeChage", size);
    }

    public void Init(Material mat, GameObject go)
    {
        _mat = mat;
        _go = go;
        _isStart = false;
    }

    public Vector2 WorldToScreenPer(Camera camera, Vector3 pos)
    {
        var vec = camera.WorldToScreenPoint(pos);
        // Gives the point as a fraction of AppConst.screenWidth and screenHeight. For example, x =
        // 960 with a width of 1920 gives 0.5. It always projects through Camera.main.
        var per = new Vector2(vec.x / AppConst.screenWidth, vec.y / AppConst.screenHeight);

        return per;
    }
}
