/// <summary>
/// Room kinds in the room info: the live kinds of the wolf-kill team room, the song-show room and
/// the Honor of Kings room (RoomInfo.Live), and the client kind sent with a room's stage request.
/// </summary>
public enum LoginRMRespone
{
    ROOM_COMMIT = 0,
    ROOM_WZRY = 21,
    ROOM_WK = 22,
    ROOM_CJ = 23,
}
