/// <summary>
/// Lazily creates one shared instance of T on its first Get, without locking.
/// </summary>
public class LE_Single<T>
    where T : new()
{
    private static T ms_Instance;
    public static T Get()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new T();
        }
        return ms_Instance;
    }


}
