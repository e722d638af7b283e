using UnityEngine;

/// <summary>
/// Shared yield instructions, so that coroutines waiting each frame make none.
/// </summary>
public static class Yielders
{
    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
}
