/// <summary>
/// Chat room menu entries with explicit values 0 through 8, one value each.
/// </summary>
public enum ChatRoomMenuType
{
    Task = 0,
    SetSong = 1,
    MicManager = 2,
    OpenOrCloseMic = 3,
    DownOrUpMic = 4,
    InputField = 5,
    Gift = 6,
    PrivateChat = 7,
    AdjustSound = 8,
}
