/// <summary>
/// A key and its value sent as one event argument (WK_GameUpdateMod's error reports): the start's
/// pair k under the name WolfKill's files give it.
/// </summary>
public class LP_Normal<TKey, TValue> : k<TKey, TValue>
{
    public LP_Normal(TKey key, TValue value) : base(key, value)
    {
    }
}
