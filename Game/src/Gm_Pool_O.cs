/// <summary>
/// An object that can be handed out again once used: Clear puts it back to its first state.
/// </summary>
public class Gm_Pool_O
{
    public virtual void Clear()
    {
    }
}
