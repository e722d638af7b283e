/// <summary>
/// Per-entry dropdown state: CoinCount becomes label text, and Value goes onto the entry's button.
/// </summary>
public class DeluxeUpgradeDropdpwnData
{
    public int Value { get; set; }

    public bool IsChoose { get; set; }

    public string CoinCount { get; set; }
}
