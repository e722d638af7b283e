/// <summary>
/// The game's files name a module or a plain singleton as Singleton&lt;T&gt; (Inst, Clear): the one
/// instance IxsaRa.Singleton&lt;T&gt; holds, the same the module manager runs. Declared in this
/// assembly, it is the Singleton its global-namespace lookups find before the start's
/// MonoBehaviour Singleton of the same name (the hall keeps its own for the same reason).
/// </summary>
public class Singleton<T> where T : class, new()
{
    public static T Inst => IxsaRa.Singleton<T>.Inst;

    public static void Clear() => IxsaRa.Singleton<T>.Clear();
}
