/*
 * Pulses the host's own scale between a minimum and maximum set by SetData. aniDir tracks the
 * phase: 0 before the first frame after SetData or Stop, 1 while growing toward maxScale, and -1
 * while shrinking toward minScale. OnUpdate lerps toward targetScale and calls OnceOver when the
 * bound for the current direction is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScaleAni : UIAniComponent.UIAni
{
    public float minScale;
    public float maxScale;

    int aniDir = 1;

    bool isInitData;
    float allowError = 0.01f;
    #region family

    Vector3 targetScale;
    Vector3 startScale;
    protected override void OnInit()
    {
        base.OnInit();
        // Captured once, so Stop can restore the size the object had before any SetData.
        startScale = transform.localScale;
    }

    public void SetData(float minScale, float maxScale)
    {
        this.maxScale = maxScale;
        this.minScale = minScale;
        // Converting from Vector2 leaves z at 0, and later lerps move it toward a target whose z
        // is 1.
        transform.localScale = (Vector2.one * this.minScale);
        aniDir = 0;
        isInitData = true;
    }

    protected override void OnUpdate()
    {
        if (!isPlaying || !isInitData)
        {
            return;
        }

        if (aniDir == 0)
        {
            aniDir = 1;
            targetScale = new Vector3(maxScale, maxScale, 1);
        }

        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, (speed * Time.deltaTime));

        if (aniDir == 1)
        {
            // The end test compares against maxScale or minScale directly. The 0.01 tolerance ends
            // the pass because the lerp only approaches the bound.
            if (transform.localScale.x > maxScale || (Mathf.Abs(transform.localScale.x - maxScale) < allowError))
            {
                OnceOver();
            }
        }
        else
        {
            if (transform.localScale.x < minScale || (Mathf.Abs(transform.localScale.x - minScale) < allowError))
            {
                OnceOver();
            }
        }
    }

    protected virtual void OnceOver()
    {
        if (playMode == UIAniComponent.AniPlayMode.Once)
        {
            Stop();
        }
        else if (playMode == UIAniComponent.AniPlayMode.Loop)
        {
            // Loop snaps back to minScale while direction and target stay at max, so the next pass
            // grows again.
            transform.localScale = Vector3.one * minScale;
        }
        else
        {
            // YoYo swaps direction and target, so passes alternate between growing and shrinking.
            if (aniDir == -1)
            {
                aniDir = 1;
                targetScale = new Vector3(maxScale, maxScale, 1);
            }
            else
            {
                aniDir = -1;
                targetScale = new Vector3(minScale, minScale, 1);
            }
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
        // Stop restores the pre-SetData size and sets aniDir to 0, so the next Play retargets
        // maxScale from wherever the scale is.
        transform.localScale = startScale;
        aniDir = 0;
    }
    #endregion
}
