/*
 * Fetches connection details over HTTP, opens a secure WebSocket through NetManager, and logs in
 * when the connect message arrives. Connect's callback registers the CONNECT and Invite listeners
 * before connecting and stores the reply data in a field. OnConnected later reads that field, so
 * it depends on that callback having run first. Invite messages of type 11 open an award dialog
 * and report that it was shown. Type 5 carries an invite whose URL query decides which dialog
 * opens. ParseQueryParameters is also used by the team invite dialog.
 */
using Selrevio;
using Selrevio.Const;
using System.Collections.Generic;
using Selrevio.Proto;
using Common;
using System;
using LitJson;
using SimpleJSON;

public class CommonSocketMgr
{
    /// <summary>
    /// 单例
    /// </summary>
    private static CommonSocketMgr _instance;
    /// <summary>
    /// longlink信息
    /// </summary>
    private CommonSocketData commonSocketData;
    /// <summary>
    /// 获取实例
    /// </summary>
    public static CommonSocketMgr instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CommonSocketMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    private CommonSocketMgr()
    {

    }

    /// <summary>
    /// 建立连接
    /// </summary>
    public void Connect()
    {
        HttpRequestUtil.AsyncGet(LE_API_Hall.GetCommonSocket, (string data) =>
        {
            // Listeners are registered before the socket connects, so the CONNECT message finds
            // OnConnected.
            OnInitMsgEvent();

            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<CommonSocket>(data);

            string _url = string.Format("wss://{0}:{1}",response.data.server_url, response.data.server_port);
            commonSocketData = response.data;
            NetManager.Inst.ConnectCommon(_url);
        });
    }   
        

    /// <summary>
    /// 断开连接
    /// </summary>
    public void DisConnect()
    {
        NetManager.Inst.DisConnectCommon();
    }  


    /// <summary>
    /// 发送同用服数据
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
    public void Emit(string eventName, object data)
    {
        NetManager.Inst.EmitCommon(eventName, data);
    }
    
    protected void OnInitMsgEvent()
    {
        // Each listener is removed and then added, so repeated Connect calls keep a single
        // registration instead of stacking them.
        AMessageProcess.DelMessageListenerNetOfCommon((int)CommonMsgType.CONNECT, OnConnected);
        AMessageProcess.AddMessageListenerNetOfCommon((int)CommonMsgType.CONNECT, OnConnected);
       
        AMessageProcess.DelMessageListenerNetOfCommon((int)CommonMsgType.Invite, OnInvite);
        AMessageProcess.AddMessageListenerNetOfCommon((int)CommonMsgType.Invite, OnInvite);
    }

    protected void OnConnected(NetResponse response)
    {
        // Room is fixed at 1; the other fields come from the data stored by Connect.
        LoginSignRequest data = new LoginSignRequest()
        {
            room = 1,
            uid = commonSocketData.uid,
            time = commonSocketData.time,
            token = commonSocketData.token,
            ver = commonSocketData.ver,
            multi = commonSocketData.multi,
        };
        NetManager.Inst.EmitCommon("login", data);
    }

    protected void OnInvite(NetResponse response)
    {
        if (response.error != 0)
        {
            return;
        }
        // Nothing pops up while an H5 view is open.
        if(H5Mgr.ViewHasH5()) return;
        if (response.type == 11)
        {
            JSONNode data = JSONNode.Parse(response.data.ToString());
            DlgAward.ins.Open(null, null, data);
            // The report query echoes the id and tipsReportId from the message data.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TipsOpenReport}&id={data["id"]}&tipsReportId={data["tipsReportId"]}", (json) =>
            {
                Debugger.Log("弹窗上报成功：" + json);
            });
        }
        else if (response.type == 5)
        {
            Debugger.Log("邀请弹窗的type==" + response.type);
            // Parse and dispatch errors are caught and dropped, including a URL without a type
            // key, which makes the map lookup throw.
            try
            {
                var responseData = response.data.ToString();
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<InviteFullData>(responseData);
                // -10032 is ignored. -10033 opens a full-screen H5 page for any game type. Other
                // ids show only when gameType is SelreVio.
                if (data.data.id == -10032)
                {
                    return;
                }
                if (data.data.id == -10033)
                {
                    DlgRoot.instance.OpenPanel<FullH5Panel>(data.data.url);
                }
                // 游戏里面的贴片广告不进来
                else if (AppConst.gameType != GameType.SelreVio)
                {
                    return;
                }
                else
                {
                    // Example: a URL of the form x?type=13&data=... gives type 13 and opens
                    // DlgInvite with the whole map, which then reads its data entry.
                    var map = ParseQueryParameters(data.data.url);
                    var type = map["type"];
                    if (type == "2") // 组队邀请
                    {
                        DlgNewTeamInvite.Ins.Open(null, null, map);
                    }
                    else if (type == "13")
                    {
                        DlgInvite.Ins.Open(null, null, map);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
    }

    /// <summary>
    /// Splits the query on &amp; and then on the first = of each pair. A pair with no = keeps its
    /// key with an empty value, empty keys are dropped, and a later duplicate key overwrites an
    /// earlier one. Only values are decoded, not keys. Example: ?a=1&amp;b&amp;a=x%20y gives a="x
    /// y" and b="".
    /// </summary>
    public static Dictionary<string, string> ParseQueryParameters(string url)
    {
        var parameters = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(url))
            return parameters;

        string query = ExtractQueryString(url);
        if (string.IsNullOrEmpty(query))
            return parameters;

        string[] pairs = query.Split('&');
        foreach (string pair in pairs)
        {
            int separatorIndex = pair.IndexOf('=');
            string key, value;

            if (separatorIndex == -1)
            {
                key = pair.Trim();
                value = string.Empty;
            }
            else
            {
                key = pair.Substring(0, separatorIndex).Trim();
                value = pair.Substring(separatorIndex + 1).Trim();
            }

            if (!string.IsNullOrEmpty(key))
            {
                // Decoding comes before the + replacement, so an encoded %2B also becomes a space:
                // a%2Bb turns into "a b".
                value = Uri.UnescapeDataString(value).Replace('+', ' ');
                parameters[key] = value;
            }
        }

        return parameters;
    }

    /// <summary>
    /// Returns everything after the first ?. With no ?, it returns the whole input if the input
    /// contains =, and an empty string otherwise. Example: a=1 returns a=1, while abc returns an
    /// empty string.
    /// </summary>
    private static string ExtractQueryString(string input)
    {
        int qIndex = input.IndexOf('?');
        if (qIndex != -1)
        {
            return input.Substring(qIndex + 1);
        }
        else if (input.Contains("="))
        {
            return input;
        }

        return string.Empty;
    }
}
