/// <summary>The keys the hall keeps in PlayerPrefs.</summary>
public static class PlayerPrefsKey
{
    public const string ClientMac = "ClientMac";
}
