/*
 * Connects the game to a native SDK through string messages. Init prepares constants and registers
 * the handlers. It then requests camera, album and storage permissions, turns off fullscreen,
 * calls StateBar(1) and asks for device info. Each native reply is JSON read into SDKBackData, and
 * the handlers write the results into shared state: AppConst device fields,
 * RALBETOR.PermissionDic, TW_LoginMod youth data and SafeArea.BottomStateBarHeight. Game entry
 * through DlgLogin._ins.NativeEnterGame waits for the device-info reply. Clear removes the same
 * seven listeners that AddEvent adds, so a handler added to one list must be added to the other.
 */
using System;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
using DalnoRa.Core;
using Selrevio;
using UnityEngine.UI;

/*===============================================
* 功能： SDK模块
* 版本：v1.0
=================================================*/
public class RalbeTorMod : IxsaRa.ModuleBase<RalbeTorMod>
{

    public override void Init()
    {
        // Constants are set up before base initialization and before any listener is registered or
        // any native call is made.
        ConstDefine.Init();

        base.Init();
        Debugger.Log("RalbeTorMod Init");
        // Listeners are registered before the requests below so that their replies find a handler.
        AddEvent();
        RALBETOR.PermissionAuth((int)AuthId.CAMERAAUTH, 1);//视频
        RALBETOR.PermissionAuth((int)AuthId.ALBUMAUTH, 1);//相册
        RALBETOR.PermissionAuth((int)AuthId.FILEAUTH, 1);//存储
        Screen.fullScreen = false;
        RALBETOR.StateBar(1);
        // The SDK_DeviceInfo reply continues in OnGetDeviceInfoFinish, which goes on to enter the
        // game.
        RALBETOR.GetDadianDeviceInfo();

    }



    public void AddEvent()
    {
        //webView返回 回调
        AMessageProcess.AddMessageListenerStr((int)NativeOpCode.WebviewReturn, OnWebviewReturn);
        //权限回调
        AMessageProcess.AddMessageListenerStr((int)NativeOpCode.SDK_AuthFinish, OnAuthFinish);
        //相册权限回调
        AMessageProcess.AddMessageListenerStr((int)NativeOpCode.SDK_PhotoFinish, OnPhotoFinish);
        //是否实名等回调
        AMessageProcess.AddMessageListenerStr((int)NativeOpCode.SDK_CardAuth, OnCardAuthFinish);
        //状态栏回调
        AMessageProcess.AddMessageListenerStr((int)NativeOpCode.SDK_StateBar, OnStateBarFinish);
        //获取设备id
        AMessageProcess.AddMessageListenerStr((int)NativeOpCode.SDK_DeviceInfo, OnGetDeviceInfoFinish);
        AMessageProcess.AddMessageListenerNet((int)ProtoDataType.SendPermissionRequestData, OnReceivePerssion);
    }

    /// <summary>
    /// Copies the device fields from the native JSON into AppConst, then starts game entry.
    /// </summary>
    private void OnGetDeviceInfoFinish(string response)
    {
        Debugger.Log("OnGetDeviceInfoFinish = " + response);
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        AppConst.DeviceNum = data.device_num;
        AppConst.DeviceType = data.device_type;
        AppConst.DeviceModel = data.device_model;
        AppConst.DeviceVersion = data.device_version;
        AppConst.ClientMac = data.client_mac;
        // A ClientMac saved in PlayerPrefs takes priority over the one the SDK reports, so the
        // assignment above only survives when the saved value is missing or empty. For example, a
        // saved "" falls back to data.client_mac.
        string clientMac = PlayerPrefs.GetString(PlayerPrefsKey.ClientMac, "");
        AppConst.ClientMac = String.IsNullOrEmpty(clientMac) ? data.client_mac : clientMac;
        Debugger.Log("OnGetDeviceInfoFinish clientMac:" + clientMac);
        Debugger.Log("OnGetDeviceInfoFinish AppConst clientMac:" + AppConst.ClientMac);
        // Entering the game only after AppConst is filled lets later steps read the device fields.
        DlgLogin._ins.NativeEnterGame();
    }

    private void OnStateBarFinish(string response)
    {
        // Code 0 is only logged; no other code changes any state.
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        //0 不隐藏  1隐藏
        if (data.code == 0)
        {
            Debugger.Log("OnStateBarFinish = " + response);
        }
    }

    private void OnCardAuthFinish(string response)
    {
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        //实名认证完成 更新健康游戏弹窗
        if (data.code == 1)
        {
            // When youth data is not loaded yet, a successful card-auth reply is dropped.
            // Otherwise card_auth and playerCardChecked are set together.
            if (TW_LoginMod.Inst.m_YouthData != null)
            {
                TW_LoginMod.Inst.m_YouthData.card_auth = 1;
                TW_LoginMod.Inst.playerCardChecked = true;
            }
        }
    }

    private void OnWebviewReturn_Old(string response)
    {
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        // Cameras are re-enabled for every return type before the type is examined.
        CameraManager.Inst.EnableAllCamera(true);
        if (data.code == (int)WebviewRetuenType.USER)
        {
            CameraManager.Inst.EnableAllCamera(true);
        }

        switch ((WebviewRetuenType)data.code)
        {
            case WebviewRetuenType.RECHARGE:
                CameraManager.Inst.EnableAllCamera(true);
                break;

            case WebviewRetuenType.TUCAO:
                RALBETOR.CloseWebView();
                UIHallUtils.ShowToast("投诉建议");
                break;

            case WebviewRetuenType.NOBILITYTITLE: //贵族
                // CurMoney is data.message parsed as an int and divided by 100 with integer
                // division, so "650" gives 6. A non-numeric message throws FormatException.
                DlgIosRecharge._ins.Open(null,null,new DlgAndroidRecharge.RechargeData()
                {
                    CurMode = 0,
                    CurMoney = int.Parse(data.message) / 100,
                    IsCustom = true,
                    backPage = "NobilityTitlePage"
                });
                
                Debugger.Log("充值金额: " + data.message);
                break;
            case WebviewRetuenType.ACTRECHARGE:
                RALBETOR.CloseWebView();
                // For this type the message is itself a JSON ActivityRecharge, and its Price is
                // used as the amount without scaling.
                ActivityRecharge activityRecharge = JsonConvert.DeserializeObject<ActivityRecharge>(data.message);
                DlgIosRecharge._ins.Open(null,null,new DlgAndroidRecharge.RechargeData()
                {
                    CurMode = 0,
                    CurMoney = activityRecharge.Price,
                    IsCustom = true,
                    backPage = "last"
                });
                Debugger.Log($"充值金额: {activityRecharge.Price}");
                break;
        }
    }

    // 接收webview回来消息: WebviewRetuenType
    private void OnWebviewReturn(string response)
    {
        Debugger.LogError("OnWebviewReturn" + response);
        // This default is replaced at once by the code from the reply.
        var RetuenType = WebviewRetuenType.USER;
        ActivityRecharge activityRecharge = null;
        //解析成webview对应类型
        SDKBackData webviewData = JsonConvert.DeserializeObject<SDKBackData>(response);
        RetuenType = (WebviewRetuenType)webviewData.code;
        // The message is parsed as ActivityRecharge for every return type. If it yields null, the
        // recharge cases below fall back to CurMoney 0.
        activityRecharge = JsonConvert.DeserializeObject<ActivityRecharge>(webviewData.message);
        CameraManager.Inst.EnableAllCamera(true);
        // Return types with no case here, such as USER and RECHARGE, stop after the cameras are
        // re-enabled.
        switch (RetuenType)
        {
            case WebviewRetuenType.NOBILITYTITLE: //贵族
                // Both recharge cases open the same dialog and differ only in backPage:
                // "NobilityTitlePage" here and "last" below.
                DlgIosRecharge._ins.Open(null,null,new DlgAndroidRecharge.RechargeData()
                {
                    CurMode = 0,
                    CurMoney = activityRecharge == null ? 0 : activityRecharge.Price, 
                    IsCustom = true,
                    backPage = "NobilityTitlePage"
                });
                
                Debugger.Log($"充值金额: {activityRecharge?.Price}");
                break;
            case WebviewRetuenType.ACTRECHARGE:
                DlgIosRecharge._ins.Open(null,null,new DlgAndroidRecharge.RechargeData()
                {
                    CurMode = 0,
                    CurMoney = activityRecharge == null ? 0 : activityRecharge.Price,
                    IsCustom = true,
                    backPage = "last"
                });
                Debugger.Log($"充值金额: {activityRecharge?.Price}");
                break;
            case WebviewRetuenType.TUCAO:
                RALBETOR.CloseWebView();
                UIHallUtils.ShowToast("投诉建议");
                break;
        }
    }

    public override void Clear()
    {
        // Base cleanup runs before the listeners are removed. Each removal must pass the same
        // opcode and method that AddEvent registered.
        base.Clear();
        Debugger.Log("RalbeTorMod Clear");
        AMessageProcess.DelMessageListenerStr((int)NativeOpCode.WebviewReturn, OnWebviewReturn);
        //权限回调
        AMessageProcess.DelMessageListenerStr((int)NativeOpCode.SDK_AuthFinish, OnAuthFinish);
        //是否实名等回调
        AMessageProcess.DelMessageListenerStr((int)NativeOpCode.SDK_CardAuth, OnCardAuthFinish);
        //状态栏回调
        AMessageProcess.DelMessageListenerStr((int)NativeOpCode.SDK_StateBar, OnStateBarFinish);
        AMessageProcess.DelMessageListenerStr((int)NativeOpCode.SDK_DeviceInfo, OnGetDeviceInfoFinish);
        //相册权限回调
        AMessageProcess.DelMessageListenerStr((int)NativeOpCode.SDK_PhotoFinish, OnPhotoFinish);
        AMessageProcess.DelMessageListenerNet((int)ProtoDataType.SendPermissionRequestData, OnReceivePerssion);
    }

    /// <summary>
    /// Forwards the permission-request network message to the room module, except while a game is
    /// in progress.
    /// </summary>
    private void OnReceivePerssion(NetResponse obj)
    {
        if(TW_GameMod.Inst.isIngame){
            return;
        }
        TW_RoomMod.Inst.OnReceivePerssion(obj);
    }

    //相册权限回调
    private void OnPhotoFinish(string response)
    {
            //相册和存储权限
            if (RALBETOR.PermissionDic.ContainsKey((int)AuthId.FILEAUTH))
            {
                // Any photo reply marks both storage and album as granted without reading the
                // response. Only keys already in PermissionDic are updated, and none are added.
                RALBETOR.PermissionDic[(int)AuthId.FILEAUTH] = true;
            }
            if (RALBETOR.PermissionDic.ContainsKey((int)AuthId.ALBUMAUTH))
            {
                RALBETOR.PermissionDic[(int)AuthId.ALBUMAUTH] = true;
            }
    }

    //权限回调
    private void OnAuthFinish(string response)
    {
        // The permission result and the status-bar height are handled independently in one reply.
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        if (data.code == 0)
        {
            Debugger.Log("OnAuthFinish = " + response);
            // data.tag picks the permission entry, and auth 1 means granted. A tag that is not
            // already a key is ignored.
            if (RALBETOR.PermissionDic.ContainsKey(data.tag))
            {
                RALBETOR.PermissionDic[data.tag] = data.auth == 1;
            }
        }

        // A height of 0 leaves the current BottomStateBarHeight unchanged.
        if (data.height != 0)
        {
            Debugger.Log($"获取到底部状态栏的高度为 {data.height}");
            SafeArea.BottomStateBarHeight = data.height;
        }
    }
}
