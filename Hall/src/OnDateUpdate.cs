/// <summary>
/// Parameterless void callback; listeners get no data and must read any state themselves.
/// </summary>
public delegate void OnDateUpdate();
