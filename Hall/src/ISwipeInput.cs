/*
 * Swipe input contract; SetThreshold and SetCallbacks return the instance, so calls can be
 * chained.
 */
using System;


public interface ISwipeInput
{
    void Update();
    ISwipeInput SetThreshold(float miDistance, float maxDuration, float maxAngle);
    ISwipeInput SetCallbacks(Action onSwipeLeft, Action onSwipeRight);
    void Pause();
    void Resume();
}
