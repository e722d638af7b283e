/*
 * Handles the hall's account login. Init subscribes three network events and Dispose removes them.
 * A server connect sends a signed login built from the room module's RoomInfo, and the login reply
 * requests the room's initial lists. Async HTTP helpers set gender image, card authorization,
 * youth settings and card-check state, storing results in public fields. OAuth posts credentials
 * synchronously, copies the passport cookie into Const.Store.CookieValue, and SyncCookie splits
 * that back into the shared container. LoginOut clears sockets, dialogs, cookies and other
 * modules' state before reopening the login dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Newtonsoft.Json;
using Game;
using Selrevio;
using Selrevio.Proto;
using IxsaRa;
using Const = Selrevio.Const;

public class TW_LoginMod : ModuleBase<TW_LoginMod>
{
    /// <summary>
    /// Set true only when GET_CARD_CHECK answers error 0; any other answer, and LoginOut, set it
    /// false.
    /// </summary>
    public bool playerCardChecked;
    /// <summary>
    /// Becomes true when the auth reply's is_auth is 1; a reply with a nonzero error leaves it
    /// unchanged.
    /// </summary>
    public bool isArrainCardAuth;
    /// <summary>
    /// Holds the last successful youth reply; it starts as an empty instance, so readers get a
    /// non-null object before GetYouth completes.
    /// </summary>
    public YouthResponse m_YouthData = new YouthResponse();
    /// <summary>
    /// Dispose removes exactly these three handlers, so the two lists must stay paired.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Debugger.Log("TW_LoginMod Init");
        AMessageProcess.AddMessageListenerNet((int)eNetEvent.ConnH5Server, OnServerConnect);
        AMessageProcess.AddMessageListenerNet((int)eNetEvent.Login, OnLoginRecv);
        AMessageProcess.AddMessageListenerNet((int)eNetEvent.Userlist, OnReceiveTeamInfoList);
    }

    public override void Dispose()
    {
        base.Dispose();
        Debugger.Log("TW_LoginMod Clear");
        AMessageProcess.DelMessageListenerNet((int)eNetEvent.ConnH5Server, OnServerConnect);
        AMessageProcess.DelMessageListenerNet((int)eNetEvent.Login, OnLoginRecv);
        AMessageProcess.DelMessageListenerNet((int)eNetEvent.Userlist, OnReceiveTeamInfoList);
    }

    /// <summary>
    /// The login is emitted as soon as the connection is reported, so RoomInfo must already hold
    /// the uid, time and socket token.
    /// </summary>
    private void OnServerConnect(NetResponse response)
    {
        Login();
    }

    /// <summary>
    /// Empties the cookie string, replaces the container with a new empty one and blanks the stored
    /// Cookie preference, so a later SyncCookie has nothing to restore.
    /// </summary>
    public void LoginOut()
    {
        CommonSocketMgr.instance.DisConnect();
        DlgMy._ins.Close();
        Selrevio.Const.Store.CookieValue = "";
        Selrevio.Const.Store.SELREVIO_COOKIES = new CookieContainer();
        PlayerPrefs.SetString("Cookie", ""); 
        DlgFloat._ins.Close();
        DlgHomePage._ins.CloseHall();
        DlgSetting._ins.Close();
        DlgMessageUserList._ins.Close();
        playerCardChecked = false;

        // Room, team and Nim state held by other modules is dropped before the login dialog is
        // shown again.
        Singleton<TW_RoomMod>.Inst.LeaveRoom();
        Singleton<TW_BattleTeamMod>.Inst.Clear();
        DlgBottom._ins.SetCurrentType((int)BottomComponent.HallPageType.DlgHomePage);
        Singleton<TW_NimMod>.Inst.NimLoginOut();
        Singleton<TW_NimMod>.Inst.Clear();

        // Clears the preload and cache state of the hall, shop and music modules before the next
        // account logs in.
        Singleton<TW_HallMod>.Inst.CleanPreloadState();
        Singleton<TW_ShopMode>.Inst.ClearPreloadDataState();
        Singleton<TW_MusicPlayerMod>.Inst.ClearUserCache();

        DlgLogin._ins.Open();
        DlgLogin._ins.NativeEnterGame();
        Singleton<TW_PlayerMod>.Inst.IsRequestedTargetPage = false;
    }

    /// <summary>
    /// The reply's payload is not read. Its arrival triggers the room list request, and then
    /// listeners are notified through UI_OnRoomLogin.
    /// </summary>
    private void OnLoginRecv(NetResponse response)
    {
        SetChannel();

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomLogin", null);
    }

    private void OnReceiveTeamInfoList(NetResponse response)
    {
        Singleton<TW_RoomMod>.Inst.OnReceiveTeamInfoList(response);
    }
    /// <summary>
    /// Splits CookieValue on ';', trims each part and splits it on '=' into a name and value,
    /// adding each to the shared container. For example, "a=1; b=2" adds cookies a and b. An
    /// exception is written to the console and ends the loop at that entry, but SetCookie still
    /// runs, as it also does when CookieValue is empty.
    /// </summary>
    public void SyncCookie()
    {
        if(!string.IsNullOrEmpty(Selrevio.Const.Store.CookieValue))
        {
            try
            {
                var cookieStr = Selrevio.Const.Store.CookieValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in cookieStr)
                {
                    var pair = item.Trim().Split('=');
                    // Every cookie is scoped to path "/" on .selrevio.com, whatever domain it
                    // originally came from.
                    Selrevio.Const.Store.SELREVIO_COOKIES.Add(new Cookie(pair[0],pair[1],"/",".selrevio.com"));
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        Common.H5Window.SetCookie();
    }
    /// <summary>
    /// Sends sex and imageId in the setUserImage URL as an async GET. Callers learn of success only
    /// through the SelectGenderFinish event. An empty body shows a toast and stops. Error 0 clears
    /// isNerUser on the login dialog before the event fires.
    /// </summary>
    public void SelectGender(int sex,int imageId)
    {
        string url = string.Format(Selrevio.Const.LE_API_Hall.setUserImage, sex, imageId);
        Debugger.LogError(url);
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, (json) =>
        {
            Debugger.LogError(json);
            if (string.IsNullOrEmpty(json)) { UIHallUtils.ShowToast("网络错误"); return; }

            var res = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (res.error == 0)
            {
                DlgLogin._ins.isNerUser = false;
                UIHallUtils.ShowToast(res.error_msg);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SelectGenderFinish", null);
            }
            else
            {
                UIHallUtils.ShowToast(res.error_msg);
            }
        });
    }

    /// <summary>
    /// room and ver are fixed at 1; the statistics block repeats the uid and adds device and app
    /// details from AppConst plus the session id.
    /// </summary>
    public void Login()
    {
        var msg = new LoginSignRequest()
        {
            room = 1,
            uid = Singleton<TW_RoomMod>.Inst.RoomInfo.Uid,
            time = Singleton<TW_RoomMod>.Inst.RoomInfo.Time,
            token = Singleton<TW_RoomMod>.Inst.RoomInfo.SocketToken,
            ver = 1,
            data_statistics = new LoginPlatform()
            {
                platform = AppConst.platform,
                appcode = AppConst.AppVersion,
                systemcode = AppConst.DeviceVersion,
                phonemodel = AppConst.DeviceModel,
                userid = Singleton<TW_RoomMod>.Inst.RoomInfo.Uid,
                umengcode = AppConst.umengcode,
                clientmac = AppConst.ClientMac,
                sessionid = DaDianSystem.SessionId,
                deviceid = AppConst.DeviceNum
            }
        };
        NetManager.Inst.Emit("login", msg);
    }
    /// <summary>
    /// rm.data is turned back into a string and parsed a second time as the auth response.
    /// </summary>
    public void GetArrainCardAuth()
    {
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GETARRAINCARDAUTHSTATE, "", (json) =>
        {
            var rm = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rm.error == 0)
            {
                var res = JsonConvert.DeserializeObject<ArrainCardAuthResponse>(rm.data.ToString());
                this.isArrainCardAuth = res.is_auth == 1;
            }
        });
    }
    /// <summary>
    /// Stores each successful reply, then chooses at most one prompt. If open is 1, it uses mode 1.
    /// If not, and card_auth is 0, force_tips of 1 uses mode 2 every time. Any other force_tips
    /// value uses mode 2 at most once per local calendar day, tracked by the YouthTime preference.
    /// </summary>
    public void GetYouth()
    {
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_YOUTH, "", (json) =>
        {
            Debugger.Log("GetYouth==="+json);
            var rm = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rm.error == 0)
            {
                var res = JsonConvert.DeserializeObject<YouthResponse>(rm.data.ToString());
                m_YouthData = res;
                if (res.open == 1)// 未成年模式
                {
                    RALBETOR.OpenYouth(1, res.pwd, 0);
                }
                else if(res.card_auth == 0)//未实名认证
                {
                    if(res.force_tips == 1)
                    {
                        RALBETOR.OpenYouth(2, res.pwd, res.force_tips);
                        return;
                    }
                    // If the stored yyyy-MM-dd value is yesterday's date, it differs from today's,
                    // so the prompt opens and today's date replaces it.
                    var curTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                    var targetTime = PlayerPrefs.GetString("YouthTime", "");
                    if (targetTime != curTime)
                    {
                        RALBETOR.OpenYouth(2, res.pwd, res.force_tips);
                        PlayerPrefs.SetString("YouthTime", curTime);
                    }
                }
            }
        });
    }

    /// <summary>
    /// A null result or any nonzero error sets the flag false, and the callback runs only after the
    /// flag is updated.
    /// </summary>
    public void GetCardCheck(System.Action callback = null)
    {
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_CARD_CHECK, "", (json) =>
        {
            var rm = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if(rm != null && rm.error == 0)
            {
                playerCardChecked = true;
            }
            else if (rm != null && rm.error == 1)
            {
                playerCardChecked = false;
            }
            else
            {
                playerCardChecked = false;
            }
            
            callback?.Invoke();
        });
    }

    /// <summary>
    /// A small room requests only wheatlist and setchannel instead of all four lists. initlist
    /// takes cid from the room module itself, while the extra queuelist for auction rooms uses
    /// RoomInfo.Cid.
    /// </summary>
    public void SetChannel()
    {
        string[] list = new string[] { "wheatlist", "publishList", "fleetScoreList", "setchannel" };
        if (Singleton<TW_RoomMod>.Inst.IsSmallRoom())
        {
            list = new string[] { "wheatlist", "setchannel" };
        }
        NetManager.Inst.Emit("initlist", new
        {
            cid = Singleton<TW_RoomMod>.Inst.Cid,
            uid = Singleton<TW_RoomMod>.Inst.RoomInfo.Uid,
            typeid = Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid,
            list = list,
            EnterRoomType = Singleton<TW_RoomMod>.Inst.enterRoomType.GetHashCode(),
            deviceid = "",
        });

        if(Singleton<TW_RoomMod>.Inst.IsAuctionRoom())
        {
            NetManager.Inst.Emit("queuelist", new
            {
                typeid = Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid,
                cid = Singleton<TW_RoomMod>.Inst.RoomInfo.Cid,
            });
        }

    }

    public bool OAuth(string openId, string unionId, string token, string userName, string userIcon, string appName)
    {
        // Blocking POST; returns true only when the server answers code 0 and the cookie container
        // then holds an Selrevio_Passport cookie. env is 1 for dev builds and 0 otherwise.
        var json = HttpRequestUtil.POST(Const.LE_API_Hall.OAUTH, string.Format("openid={0}&unionid={1}&token={2}&name={3}&iconurl={4}&appname={5}&type={6}&env={7}",
             Uri.EscapeDataString(openId ?? ""), Uri.EscapeDataString(unionId ?? ""), Uri.EscapeDataString(token ?? ""),
             Uri.EscapeDataString(userName ?? ""), Uri.EscapeDataString(userIcon ?? ""), Uri.EscapeDataString(appName ?? ""),
             "applogin", AppConst.IS_DEV ? 1 : 0));
        // The passport is looked up in SELREVIO_COOKIES, so this relies on the POST helper having
        // stored the response cookies there.
        var ret = JsonConvert.DeserializeObject<LoginResponse>(json);
        if (ret.code == 0)
        {
            var cookie = this.GetCookies(Const.Store.SELREVIO_COOKIES).Where(c => c.Name == "Selrevio_Passport").FirstOrDefault();

            if (cookie != null)
            {
                // Rebuilt as a single name=value pair, which SyncCookie splits back into the
                // container.
                Const.Store.CookieValue = string.Format("{0}={1}", cookie.Name, cookie.Value);
                this.SyncCookie();
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses reflection to read the container's private m_domainTable. Each value there holds a
    /// private m_list SortedList whose values are CookieCollections, and every cookie is flattened
    /// into one list regardless of domain or path. It depends on those private field names existing
    /// in the runtime's CookieContainer.
    /// </summary>
    private List<Cookie> GetCookies(CookieContainer cc)
    {
        List<Cookie> lstCookies = new List<Cookie>();
        Hashtable table = (Hashtable)cc.GetType().InvokeMember("m_domainTable",
        BindingFlags.NonPublic | BindingFlags.GetField
        | BindingFlags.Instance, null, cc, new object[] { });
        foreach (object pathList in table.Values)
        {
            SortedList lstCookieCol = (SortedList)pathList.GetType().InvokeMember("m_list",
              BindingFlags.NonPublic | BindingFlags.GetField
              | BindingFlags.Instance, null, pathList, new object[] { });
            foreach (CookieCollection colCookies in lstCookieCol.Values)
            {
                foreach (Cookie c in colCookies)
                {
                    lstCookies.Add(c);
                }
            }
        }
        return lstCookies;
    }
}
