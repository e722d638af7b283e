/// <summary>
/// Parameterless callback returning a bool, so the answer is worked out when it is invoked, not
/// stored.
/// </summary>
public delegate bool GetIsPublishMic();
