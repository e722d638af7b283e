/// <summary>
/// The hall's files name a module or a plain singleton as Singleton&lt;T&gt; (Inst, or Instance
/// in ILCodeMain): the one instance IxsaRa.Singleton&lt;T&gt; holds, the same the module manager
/// runs. Declared in the hall, it is the Singleton its global-namespace files find before the
/// start's MonoBehaviour Singleton of the same name.
/// </summary>
public class Singleton<T> where T : class, new()
{
    public static T Inst => IxsaRa.Singleton<T>.Inst;

    public static T Instance => Inst;
}
