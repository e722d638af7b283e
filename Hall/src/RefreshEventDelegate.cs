/// <summary>
/// Void callback receiving one RefreshEventData argument on each invocation.
/// </summary>
public delegate void RefreshEventDelegate(RefreshEventData eventData);
