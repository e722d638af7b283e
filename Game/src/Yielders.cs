using UnityEngine;

/// <summary>
/// Yield instructions made once and shared, so coroutines that wait every frame allocate nothing.
/// </summary>
public static class Yielders
{
    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
}
