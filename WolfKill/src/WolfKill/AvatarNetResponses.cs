using System.Collections.Generic;

/// <summary>Several players' dress in one reply (AvatarNetMod's batch request), each as one player's reply holds it.</summary>
public class PlayerDataArrSC : DressDataBase<PlayerDataArrSC>
{
    public int code;
    public string message;
    public List<PlayerDataArrItem> data;
}

public class PlayerDataArrItem
{
    public int userId;
    public DressData homeData;
}
