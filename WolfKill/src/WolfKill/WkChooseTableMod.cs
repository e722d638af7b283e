using IxsaRa;
using Newtonsoft.Json;

namespace WolfKill
{
    /// <summary>
    /// The table chooser: asks the game server for its tabs and opens DlgWkChooseTable with them,
    /// fetches a tab's tables for its page (type 1 the hot list, 2 every category), and enters the
    /// game at the table picked, as the middle page's table buttons do.
    /// </summary>
    public class WkChooseTableMod : ModuleBase<WkChooseTableMod>
    {
        public void OnRequestChooseTableData()
        {
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetChooseTableToggleList, "", (json) =>
            {
                var response = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<WKChooseTableToggleResponse>(json);
                if (response == null || response.code != 0 || response.data?.bannerList == null || response.data.bannerList.Count == 0)
                {
                    if (response != null) CommonUIUtils.ShowToast(response.message);
                    return;
                }
                DlgWkChooseTable._ins.Open(null, null, response.data.bannerList);
            });
        }

        public void GetChooseTableListByType(int itemType)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetChooseTableList, itemType), "", (json) =>
            {
                var response = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<WKChooseTableListResponse>(json);
                if (response == null || response.code != 0 || response.data == null)
                {
                    return;
                }
                if (itemType == 1)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshChooseTableHotList", response.data.recTypes);
                }
                else
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshChooseTableAllList", response.data.cateRecTypes);
                }
            });
        }

        public void RequestToGame(int tableId)
        {
            DlgWkChooseTable._ins.Close();
            Singleton<RoomMod>.Inst.Doclick(tableId);
        }
    }
}
