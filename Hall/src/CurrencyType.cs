/// <summary>
/// Currency kinds numbered from 1, so a zero value matches no member.
/// </summary>
public enum CurrencyType
{
        diamond = 1,
        coin= 2,
        xiuTicket = 3
}
