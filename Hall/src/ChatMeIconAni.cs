/*
 * Pulses the host's scale between 1 and 1.2 a fixed number of times, with pauses between pulses,
 * and then hides the object. OnEnable resets the counters and starts a 2-second wait. OnUpdate
 * counts that wait down, lerps the scale toward the current target and calls OnceOver when the
 * target is reached. OnceOver applies the play mode and schedules the next wait. After the third
 * completed pass a shorter wait runs, and the next update stops the animation and deactivates the
 * GameObject.
 */
using UnityEngine;

public class ChatMeIconAni : UIAniComponent.UIAni
{
    float maxScale = 1.2f;
    float minScale = 1f;

    bool isForward = true;
    float allowError = 0.01f;

    Vector3 targetScale;
    int overCount = 0;
    int playCount = 0;
    float waitTime = 0;

    #region family

    protected override void OnInit()
    {
        base.OnInit();
        targetScale = Vector3.one * maxScale;
    }

    protected override void OnUpdate()
    {
        if (!isPlaying)
        {
            return;
        }

        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            return;
        }

        if(playCount >= 3)
        {
            Stop();
            gameObject.SetActive(false);
            return;
        }

        // The lerp factor is speed times Time.timeScale, not a frame delta, so each frame closes a
        // fixed fraction of the gap. With speed 0.1, a scale of 1 moves to 1.02 in one frame.
        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, (speed * Time.timeScale));
        
        if (isForward)
        {
            // Lerp only approaches the target, so the 0.01 tolerance is what ends a pass. The
            // greater-than test catches a scale that is already past the target.
            if (transform.localScale.x > targetScale.x || (Mathf.Abs(transform.localScale.x - targetScale.x) < allowError))
            {
                OnceOver();
            }
        }
        else
        {
            if (transform.localScale.x < targetScale.x || (Mathf.Abs(transform.localScale.x - targetScale.x) < allowError))
            {
                OnceOver();
            }
        }
    }

    protected void OnceOver()
    {
        switch (playMode)
        {
            case UIAniComponent.AniPlayMode.Once:
                Stop();
                break;
            case UIAniComponent.AniPlayMode.Loop:
                transform.localScale = Vector3.one * minScale;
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


        overCount++;
        // The count has just been raised from zero, so this branch runs on every pass. Each pass
        // adds a 2-second pause and counts toward playCount.
        if (overCount >= 1)
        {
            waitTime = 2;
            overCount = 0;
            playCount++;
        }

        // Trace: passes end at playCount 1, 2 and 3. The third replaces the 2-second pause with 1
        // second, after which OnUpdate hides the object.
        if(playCount >= 3)
        {
            waitTime = 1;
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
        transform.localScale = Vector3.one * minScale;
        isForward = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        overCount = 0;
        playCount = 0;
        // Enabling starts with a 2-second delay before the first pulse.
        waitTime = 2;
    }
    #endregion
}
