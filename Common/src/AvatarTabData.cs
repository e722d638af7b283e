using System.Collections.Generic;

/// <summary>
/// One worn part of an avatar: the tab (clothing slot) it sits in, the part, its colour and its
/// kind.
/// </summary>
public class AvatarTabData
{
    public int avatarTabsSn;
    public int avatarPartSn;
    public int colorID;
    public int type;

    public AvatarTabData()
    {
    }

    public AvatarTabData(int avatarTabsSn, int avatarPartSn, int colorID = 0, int type = 0)
    {
        this.avatarTabsSn = avatarTabsSn;
        this.avatarPartSn = avatarPartSn;
        this.colorID = colorID;
        this.type = type;
    }
}

/// <summary>
/// The dressing server's reply with one player's dress: code 0 on success, else message says why.
/// </summary>
public class PlayerDataSC : DressDataBase<PlayerDataSC>
{
    public int code;
    public string message;
    public DressData data;
}

/// <summary>
/// A scene (avatar background) the player owns.
/// </summary>
public class SceneItem
{
    public int sceneSn;

    public SceneItem()
    {
    }

    public SceneItem(int sceneSn)
    {
        this.sceneSn = sceneSn;
    }
}
