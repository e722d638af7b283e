/*
 * Wraps the hall's HTTP calls for team battle matching and for binding and opening the saibao
 * pages. Every request here goes through HttpRequestUtil.GET, whose string body is parsed with
 * SimpleJSON and logged by DebugRequestInfo. Init loads the trust code into saibao_secret.
 * UseSecretOperation reuses that code, or fetches it again when it is empty, then passes it to a
 * callback that builds a URL from the fixed app constants. The parameterless StartGame, UnMatch
 * and GetSaiBaoGameStatus fill in the current room's cid from TW_RoomMod, and several methods show
 * error_msg as a toast when error is nonzero.
 */
using Newtonsoft.Json;
using SimpleJSON;
using System;
using Selrevio;
using Selrevio.Const;
using UnityEngine;

public class TW_BattleTeamMod : IxsaRa.ModuleBase<TW_BattleTeamMod>
{
    private const string appName = "wzry"; // appName

    private const int mini_program_band = 1; //应用一级归类

    private const string extplat_type = "bindcode"; // 外部平台账号类型

    private const string extplat_extra = "mobile"; //与该账号关联的附加数据

    private const string extplat_plat = "ddkaihei"; //外部平台名称

    /// <summary>
    /// Cached trust code: set only by a successful fetch in Init or UseSecretOperation, and set
    /// back to null by Clear so the next use fetches it again.
    /// </summary>
    public string saibao_secret;

    public override void Init()
    {
        base.Init();
        // Fetches the code eagerly; if this fails the field stays empty and UseSecretOperation
        // retries on first use.
        var secretInfo = GetSaiBaoSecret();
        if (secretInfo["error"] == 0)
        {
            saibao_secret = secretInfo["data"]["extplatData"];
        }
        else
        {
            UIHallUtils.ShowToast((string)secretInfo["error_msg"]);
        }
    }

    public override void Clear()
    {
        base.Clear();
        saibao_secret = null;
    }

    /// <summary>
    /// 匹配赛报竞技小队
    /// </summary>
    /// <returns></returns>
    public JSONNode Match(int cid)
    {
        var url = $"{LE_API_Hall.BattleMatch}&cid={cid}";
        var responseJson = HttpRequestUtil.GET(url, "");
        DebugRequestInfo(url, responseJson, "Battle Match");
        // The parsed reply is returned without checking error, so callers must inspect error
        // themselves.
        return JSONNode.Parse(responseJson);
    }

    /// <summary>  
    /// 赛报小队开始游戏
    /// </summary>
    public void StartGame()
    {
        StartGame(IxsaRa.Singleton<TW_RoomMod>.Inst.Cid, IxsaRa.Singleton<TW_PlayerMod>.Inst.m_Fid);
    }

    public void StartGame(int cid, int fid)
    {
        var url = $"{LE_API_Hall.BattleStartGame}&cid={cid}&fid={fid}";
        var responseJson = HttpRequestUtil.GET(url, "");
        DebugRequestInfo(url, responseJson, "Battle StartGame");
        JSONNode jn = JSONNode.Parse(responseJson);
        // Only a failure is reported to the user; a successful reply is discarded.
        if (jn["error"] != 0)
        {
            UIHallUtils.ShowToast((string)jn["error_msg"]);
        }
    }

    /// <summary>
    /// 退出开黑去匹配
    /// </summary>
    /// <returns></returns>
    public JSONNode UnMatch()
    {
        return UnMatch(IxsaRa.Singleton<TW_RoomMod>.Inst.Cid);
    }

    public JSONNode UnMatch(int cid)
    {
        var url = $"{LE_API_Hall.BattleUnMatch}&cid={cid}";
        var responseJson = HttpRequestUtil.GET(url, "");
        DebugRequestInfo(url, responseJson, "Battle UnMatch");
        // Unlike StartGame, the parsed reply is still returned after the error toast, so callers
        // see both outcomes.
        JSONNode jn = JSONNode.Parse(responseJson);
        if (jn["error"] != 0)
        {
            UIHallUtils.ShowToast((string)jn["error_msg"]);
        }
        return jn;
    }

    /// <summary>
    /// 获取赛报信任码
    /// </summary>
    /// <returns></returns>
    public JSONNode GetSaiBaoSecret()
    {
        var url = $"{LE_API_Hall.GetExplatSecret}?format=json";
        var responseJson = HttpRequestUtil.GET(url, "");
        // A fixed placeholder is logged instead of the response body, so the trust code is not
        // written to the log.
        DebugRequestInfo(url, "[hidden]", "Battle GetSaiBaoSecret");
        return JSONNode.Parse(responseJson);
    }

    /// <summary>
    /// 使用赛报信任码操作
    /// </summary>
    /// <param name="op"></param>
    public void UseSecretOperation(Action<string> op)
    {
        // Both null and empty trigger a fetch; if that fetch fails, op is never called and only a
        // toast appears, so callers get no failure callback.
        if (string.IsNullOrEmpty(saibao_secret))
        {
            var secretInfo = GetSaiBaoSecret();
            if (secretInfo["error"] == 0)
            {
                saibao_secret = secretInfo["data"]["extplatData"];
                op?.Invoke(saibao_secret);
            }
            else
            {
                UIHallUtils.ShowToast((string)secretInfo["error_msg"]);
            }
        }
        else
        {
            op?.Invoke(saibao_secret);
        }
    }

    /// <summary>
    /// 检测赛报绑定关系
    /// </summary>
    /// <returns></returns>
    public JSONNode CheckSaiBaoBind()
    {
        var responseJson = HttpRequestUtil.GET(LE_API_Hall.GetSaiBaoBind, "");
        DebugRequestInfo(LE_API_Hall.GetSaiBaoBind, responseJson, "Battle CheckSaiBaoBind");
        return JSONNode.Parse(responseJson);
    }

    /// <summary>
    /// 打开赛报绑定面板(设置内)
    /// </summary>
    public void OpenSaiBaoBindPanel()
    {
        // The development flag picks the test or production page; both get the same query built
        // below.
        string rootUrl = AppConst.IS_DEV
                ? "https://h5-test.nes.smoba.qq.com/pvpesport.next.user.develop/views/bind-code/check-bind"
                : "https://h5.nes.smoba.qq.com/pvpesport.next.user/views/bind-code/check-bind";

        UseSecretOperation((secret) /*签名操作*/ =>
        {
            // The page receives the fixed app constants plus the secret as extplat_data and is
            // opened through Unity's Application.OpenURL, outside the app.
            Application.OpenURL($"{rootUrl}?app_name={appName}&mini_program_band={mini_program_band}&extplat_plat={extplat_plat}&extplat_type={extplat_type}&extplat_extra={extplat_extra}&extplat_data={secret}");
        });
    }

    /// <summary>
    /// 赛报解绑
    /// </summary>
    public void UnBind(Action<JSONNode> callBack)
    {
        // callBack runs only inside the secret callback, so when no secret can be obtained it is
        // never invoked.
        UseSecretOperation((secret) /*签名操作*/ =>
        {
            var url = $"{LE_API_Hall.SaiBaoUnBind}?app_name={appName}&mini_program_band={mini_program_band}&extplat_plat={extplat_plat}&extplat_type={extplat_type}&extplat_extra={extplat_extra}&extplat_data={secret}";
            var responseJson = Selrevio.HttpRequestUtil.GET(url, "");
            // Logs the base endpoint rather than the full URL, which keeps the secret out of the
            // log.
            DebugRequestInfo(LE_API_Hall.SaiBaoUnBind, responseJson, "Unbind");
            callBack?.Invoke(SimpleJSON.JSONNode.Parse(responseJson));
        });
    }

    /// <summary>  
    /// 打开赛报
    /// </summary>
    /// <param name="childid"></param>
    /// <param name="fixedH5"></param>
    public void OpenSaiBaoRoomPanel(string childid, FixedH5Window fixedH5)
    {
        string rootUrl = AppConst.IS_DEV
                ? "https://h5-test.nes.smoba.qq.com/pvpesport.next.user.develop/views/battle-room/room-quick"
                : "https://h5.nes.smoba.qq.com/pvpesport.next.user/views/battle-room/room-quick";

        UseSecretOperation((secret) /*签名操作*/ =>
        {
            // Unlike the bind page, this URL is loaded into the given FixedH5Window instead of an
            // external browser.
            var url = $"{rootUrl}?childid={childid}&app_name={appName}&mini_program_band={mini_program_band}&extplat_plat={extplat_plat}&extplat_type={extplat_type}&extplat_extra={extplat_extra}&extplat_data={secret}";
            fixedH5.Load(url, false);
        });
    }

    public void OpenSaiBaoRoomPanel(FixedH5Window fixedH5)
    {
        // Looks up the current room's game status first and passes its saibaoMatchId as childid;
        // an error reply only shows a toast and opens nothing.
        JSONNode result = GetSaiBaoGameStatus();
        if (result["error"] == 0)
        {
            var childid = (string)result["data"]["saibaoMatchId"];
            OpenSaiBaoRoomPanel(childid, fixedH5);
        }
        else
        {
            UIHallUtils.ShowToast((string)result["error_msg"]);
        }
    }

    /// <summary>
    /// 获取赛报游戏开局状态
    /// </summary>
    /// <returns></returns>
    public JSONNode GetSaiBaoGameStatus(int cid)
    {
        var url = $"{LE_API_Hall.GetBattleGameStatus}&cid={cid}";
        var responseJson = HttpRequestUtil.GET(url, "");
        DebugRequestInfo(url, responseJson, "Battle GetSaiBaoGameStatus");
        return JSONNode.Parse(responseJson);
    }

    public JSONNode GetSaiBaoGameStatus()
    {
        return GetSaiBaoGameStatus(IxsaRa.Singleton<TW_RoomMod>.Inst.Cid);
    }
    /// <summary>
    /// With flag "Battle Match" the text is 【Battle Match】Request Url:..., a newline and
    /// ResponseInfo:...; a null flag drops the bracketed prefix.
    /// </summary>
    private void DebugRequestInfo(string url, string json, string flag = null)
    {
        var logInfo = "";
        if (flag != null)
        {
            logInfo = $"【{flag}】";
        }

        logInfo += "Request Url:" + url + "\n ResponseInfo:" + json;
        Debugger.Log(logInfo);
    }
}
