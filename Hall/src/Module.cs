/// <summary>A module by its type: the one instance the module manager runs (Singleton&lt;T&gt;.Inst).</summary>
public static class Module<T> where T : class, new()
{
    public static T Inst => IxsaRa.Singleton<T>.Inst;
}
