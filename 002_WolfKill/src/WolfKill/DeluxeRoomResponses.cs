// The luxury room's reply to its move to another hall (DeluxeRoomMod.ChangeHall_changeRoom_getPrice,
// ChangeHall), in the form of the reply classes beside it (WKRootResponses.cs), under its JSON names.

/// <summary>The price of moving the room to another hall (also the answer of the move itself).</summary>
public class ChangeHallPriceResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public CHPriceData data { get; set; }
}

public class CHPriceData
{
    public int price { get; set; }
}
