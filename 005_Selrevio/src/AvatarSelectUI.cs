/// <summary>
/// The character choosing page: the dressing page's view (AvatarUI) whose buy button shows the
/// character's price in its currency.
/// </summary>
public class AvatarSelectUI : AvatarUI
{
	public UIText characterPrice;

	/// <summary>Shows the buy button with the price.</summary>
	public void SetBuyMode(int currencyType, string cost)
	{
		EnableCharacterBuy();
		characterPrice.SetText(cost);
	}
}
