namespace Common.Config
{
    /// <summary>
    /// Row of the avatar purchase table: a purchase the player is trying on (PreBuyData holds them).
    /// No caller reads its columns, so it carries none.
    /// </summary>
    public class ConfAvatarPurchase
    {
    }
}
