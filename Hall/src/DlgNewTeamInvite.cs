/*
 * Team-invite version of DlgInvite that takes a TipsData object instead of a query map. It reuses
 * the base timer, close rules and text fields, and adds a background image and a sex toggle.
 * Accepting joins a fleet through the room module and, on error 0, enters the room given by tcid.
 * GetNewTeamTips checks for a pending tip and keeps it only when its URL query type is 2.
 * GetTipsData then fetches the full data by id and opens this dialog. Both requests are
 * synchronous, and GetNewTeamTips drops failures from either step.
 */
using System;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

[UIForceEsc]
[UISystemFlag(uiType = UIType.System)]
public class DlgNewTeamInvite : DlgInvite
{

    /// <summary>
    /// Own shared instance, which hides the base Ins.
    /// </summary>
    public static DlgNewTeamInvite Ins = new DlgNewTeamInvite();

    private UIImage userBgImg;
    private UIToggle sexToggle;
    private DataH5 dataH5;
    private TipsData tipsData;
    private AspectRatioFitter aspect;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // The param must be a TipsData here, not the dictionary the base expects; OnRefresh is
        // overridden, so infoDict is never read.
        tipsData = (TipsData)param;
        LoadPrefab("DlgNewTeamInvite", closeF, null, "");
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        userBgImg = m_Dlg.relatedGameObject[5].GetComponent<UIImage>();
        sexToggle = m_Dlg.relatedGameObject[6].GetComponent<UIToggle>();
        // This fitter on the background is resized to the loaded sprite's shape.
        aspect = userBgImg.GetComponent<AspectRatioFitter>();
    }


    protected override void OnRefresh()
    {
        userNameText.text = tipsData.name;
        gameNameText.text = "免费开黑";
        buttonText.text = tipsData.button;
        // Sex 1 turns the toggle on; any other value turns it off.
        sexToggle.isOn = tipsData.sex == 1;
        HttpLoad.inst.LoadGifForAvatar(tipsData.avatar, iconImg);
        // Only the first background entry is loaded. Example: a 750 by 1000 sprite sets the aspect
        // ratio to 0.75.
        HttpLoad.inst.LoadGifForAvatar(tipsData.invite_bg[0], userBgImg, () =>
        {
            aspect.aspectRatio = userBgImg.sprite.rect.width / userBgImg.sprite.rect.height;
        });
    }

    protected override void OnEnterBtnClick(int index, object param)
    {
        var cid = tipsData.cid;
        var fid = tipsData.fid;
        var fleetNum = tipsData.fleet_num;
        var token = tipsData.token;

        if (cid != Singleton<TW_RoomMod>.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }

        // Joins the fleet by cid but enters tcid, and only on error 0; on any other result the
        // dialog stays open.
        Singleton<TW_RoomMod>.Inst.AddFleet(cid, fid, fleetNum, token, (json) =>
        {
            GiftResponse res = JsonConvert.DeserializeObject<GiftResponse>(json);
            if (res is { error: 0 })
            {
                Close();
                Singleton<TW_RoomMod>.Inst.GetRoomInfo(tipsData.tcid, true, null ,false,0, EnterRoomType.WelcomToast);
            }
        }, EnterRoomType.None);
        return;
    }

    /// <summary>
    /// 获取新弹窗
    /// </summary>
    public static void GetNewTeamTips()
    {
        // The query sends the platform, the client mac and killver 1.
        string mainUrl = String.Format("&platform={0}&mac={1}&&killver={2}", AppConst.platform, AppConst.ClientMac, 1);

        string responseJson = HttpRequestUtil.GET(LE_API_Hall.GetNewTeamTips, mainUrl);
        //兼容h5旧代码嵌套了括号的返回值
        if (responseJson.StartsWith("("))
        {
            responseJson = responseJson.Substring(1, responseJson.Length - 1);
        }
        if (responseJson.EndsWith(")"))
        {
            responseJson = responseJson.Substring(0, responseJson.Length - 1);
        }
        UnityEngine.Debug.Log($"GetNewTeamTips: {responseJson}");
        try
        {
            NewTeamTipsData data = JsonConvert.DeserializeObject<NewTeamTipsData>(responseJson);
            // No tip, or a tip without a URL, means there is nothing to show.
            if (data.dataH5 == null || string.IsNullOrEmpty(data.dataH5.url))
            {
                return;
            }
            var map = CommonSocketMgr.ParseQueryParameters(data.dataH5.url);
            var type = map["type"];
            // Only type 2 goes on to fetch the tip details.
            if (type != "2")// 组队邀请
            {
                return;
            }
            GetTipsData(data.dataH5.id);
        }
        catch (System.Exception e)
        {

        }
    }
    public static void GetTipsData(int id)
    {
        // Example: id 42 sends &id=42.
        string mainUrl = String.Format("&id={0}", id);

        string responseJson = HttpRequestUtil.GET(LE_API_Hall.GetNewTeamData, mainUrl);
        UnityEngine.Debug.Log($"GetTipsData: {responseJson}");
        NetRoot data = JsonConvert.DeserializeObject<NetRoot>(responseJson);
        // No data means no pending tip, so the dialog stays closed.
        if (data.data == null)
        {
            return;
        }
        try
        {
            // The data is turned back into text and parsed again as TipsData before the dialog
            // opens.
            TipsData tipsData = JsonConvert.DeserializeObject<TipsData>(data.data.ToString());
            Ins.Open(null, null, tipsData);
        }
        catch (Exception ex)
        {
            
        }
    }
}
