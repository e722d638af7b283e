/// <summary>
/// A key and its value sent as one event argument (WK_GameUpdateMod's error reports): Game's
/// KeyValueEntry under the name WolfKill's files give it.
/// </summary>
public class LP_Normal<TKey, TValue> : KeyValueEntry<TKey, TValue>
{
    public LP_Normal(TKey key, TValue value) : base(key, value)
    {
    }
}
