/*
 * Scales every direct child of the host together, pulsing between the values given to SetData.
 * OnInit records each child once. Children with an SvgaComponent are scaled through the
 * component's Width from their starting width; the rest are scaled by multiplying their starting
 * local x scale. OnUpdate lerps one shared scale value toward the target and pushes it to every
 * child through RefreshScale. OnceOver applies the play mode when the target is reached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SvgaParentScaleAni : UIAniComponent.UIAni
{
    private float minScale;
    private float maxScale;

    bool isInitData;
    /// <summary>
    /// This is the shared factor applied to each child. It stays zero until Stop sets it to 1, so a
    /// first Play after SetData ramps children up from zero.
    /// </summary>
    Vector3 scale;
    Vector3 targetScale;

    private bool isForward;
    private float allowError = 0.01f;

    /// <summary>
    /// Filled once in OnInit, so children added later are not scaled.
    /// </summary>
    List<ScaleItem> childs = new List<ScaleItem>();

    #region family
    protected override void OnInit()
    {
        base.OnInit();
        Transform t = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            t = transform.GetChild(i);
            childs.Add(new ScaleItem(t));
        }

    }

    public void SetData(float minScale, float maxScale)
    {
        this.minScale = minScale;
        this.maxScale = maxScale;
        targetScale = Vector3.one * maxScale;
        isForward = true;
        isInitData = true;

    }

    protected override void OnUpdate()
    {
        // Nothing moves until SetData has supplied the range.
        if (!isPlaying || !isInitData)
        {
            return;
        }

        // The lerp uses speed times deltaTime. With speed 2 at 0.02 s a frame, each step closes 4%
        // of the remaining gap.
        scale = Vector3.Lerp(scale, targetScale, (speed * Time.deltaTime));
        RefreshScale();
        if (isForward)
        {
            if (scale.x > targetScale.x || (Mathf.Abs(scale.x - targetScale.x) < allowError))
            {
                OnceOver();
            }
        }
        else
        {
            if (scale.x < targetScale.x || (Mathf.Abs(scale.x - targetScale.x) < allowError))
            {
                OnceOver();
            }
        }
    }

    private void OnceOver()
    {
        switch (playMode)
        {
            case UIAniComponent.AniPlayMode.Once:
                Stop();
                break;
            case UIAniComponent.AniPlayMode.Loop:
                // Loop snaps back to the minimum and pushes it to the children at once, keeping
                // the maximum as the target.
                scale = Vector3.one * minScale;
                RefreshScale();
                targetScale = Vector3.one * maxScale;
                break;
            case UIAniComponent.AniPlayMode.YoYo:
                if (isForward)
                {
                    targetScale = Vector3.one * minScale;
                }
                else
                {
                    targetScale = Vector3.one * maxScale;
                }
                isForward = !isForward;
                break;
        }
    }

    private void RefreshScale()
    {
        for (int i = 0; i < childs.Count; i++)
        {
            childs[i].SetScale(scale.x);
        }
    }

    public override void Play()
    {
        isPlaying = true;
    }

    public override void Pause()
    {
        isPlaying = false;
    }

    public override void Stop()
    {
        isPlaying = false;
        // Stop resets to a factor of 1, meaning the sizes recorded in OnInit, not minScale.
        scale = Vector3.one;
        RefreshScale();
        isForward = true;
    }
    #endregion

    private class ScaleItem
    {
        public SvgaComponent svga;
        public RectTransform transform;

        private float startScale;
        private float svgaStartWidth;

        public ScaleItem(Transform transform)
        {
            this.transform = transform as RectTransform;
            this.svga = transform.GetComponent<SvgaComponent>();
            if (svga != null)
            {
                // Only width is recorded and scaled for SVGA children; their transform scale is
                // left alone.
                this.svgaStartWidth = svga.Width;
            }
            else
            {
                startScale = transform.localScale.x;
            }
        }

        public void SetScale(float scale)
        {
            if (svga != null)
            {
                svga.Width = svgaStartWidth * scale;
            }
            else
            {
                // The scale is uniform and based on the recorded x, so a child that started as (2,
                // 1, 1) becomes (2s, 2s, 2s).
                this.transform.localScale = startScale * scale * Vector3.one;
            }

        }
    }
}
