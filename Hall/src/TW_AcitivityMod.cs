/*
 * Sends a GET for room activity with the current room's cid, read from TW_RoomMod, and
 * deserializes the returned body into a RootResponse.
 */
using Newtonsoft.Json;
using Selrevio.Const;
using Selrevio.Proto;

public class TW_AcitivityMod : IxsaRa.ModuleBase<TW_AcitivityMod>
{
    public void GetRoomActivity()
    {
        string options = string.Format("&cid={0}", IxsaRa.Singleton<TW_RoomMod>.Inst.Cid);
        RootResponse responce = JsonConvert.DeserializeObject<RootResponse>(Selrevio.HttpRequestUtil.GET(LE_API_Hall.GET_ROOMACTIVITY, options));
    }
}
