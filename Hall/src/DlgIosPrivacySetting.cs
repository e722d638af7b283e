/*
 * Permission status screen. On show, it asks the native layer for the state of permission tags 2,
 * 3 and 4, and labels each as enabled or go-to-settings when the answer arrives on
 * SDKMessage.AuthPermission. That listener lives from OnShow to OnHide. Answers are also kept in
 * PermissionDic, which AuthPermissionClick reads to choose the request mode.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UObject = UnityEngine.Object;
using Cysharp.Threading.Tasks;
using UnityEngine.SceneManagement;

public class DlgIosPrivacySetting : DlgBase
{
    public static DlgIosPrivacySetting _ins = new DlgIosPrivacySetting();
    /// <summary>
    /// Granted state per permission tag: only tags 1 to 5 are tracked, all starting false, and
    /// answers for other tags are not stored.
    /// </summary>
    private Dictionary<int, bool> PermissionDic;


    public DlgIosPrivacySetting()
    {
        PermissionDic = new Dictionary<int, bool>()
        {
            { 1, false },
            { 2, false },
            { 3, false },
            { 4, false },
            { 5, false },
        };
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
            LoadPrefab("DlgIosPrivacySetting", closeF, trs, "");
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] obj = this.Dlg.relatedGameObject;
        this.m_Cmp["Mic"] = obj[0].GetComponent<UIText>();
        this.m_Cmp["Camera"] = obj[1].GetComponent<UIText>();
        this.m_Cmp["Storage"] = obj[2].GetComponent<UIText>();
        SetEvent((int)NewEventType.UICLICK, 2, GoBack);
        SetEvent((int)NewEventType.UICLICK, 1001, AuthPermissionClick);
        SetEvent((int)NewEventType.UICLICK, 1002, OnRuleClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        RALBETOR.PermissionAuth(2, 1);
        RALBETOR.PermissionAuth(3, 1);
        RALBETOR.PermissionAuth(4, 1);
        //调用授权接口
        AMessageProcess.AddMessageListenerStr((int)SDKMessage.AuthPermission, this.OnAuthFinish);
    }

    public override void OnHide(int Code)
    {
        AMessageProcess.DelMessageListenerStr((int)SDKMessage.AuthPermission, this.OnAuthFinish);
        base.OnHide(Code);
    }

    void OnAuthFinish(string response)
    {
        SDKBackData sdkdata = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(response);
        // Only answers with code 0 are applied, and auth 1 means granted. Tag 2 updates the
        // storage label, 3 the microphone and 4 the camera.
        if (sdkdata.code == 0)
        {
            if (this.PermissionDic.ContainsKey(sdkdata.tag))
            {
                this.PermissionDic[sdkdata.tag] = sdkdata.auth == 1;
            }

            if (sdkdata.tag == 2)
            {
                Tp<UIText>.Get(this.m_Cmp["Storage"]).SetText(sdkdata.auth == 1 ? "已开启" : "去设置");
            }
            else if (sdkdata.tag == 3)
            {
                Tp<UIText>.Get(this.m_Cmp["Mic"]).SetText(sdkdata.auth == 1 ? "已开启" : "去设置");
            }
            else if (sdkdata.tag == 4)
            {
                Tp<UIText>.Get(this.m_Cmp["Camera"]).SetText(sdkdata.auth == 1 ? "已开启" : "去设置");
            }
        }
    }

    /// <summary>
    /// 申请权限的返回
    /// </summary>
    /// <param name="obj"></param>
    void OnReceivePerssion(NetResponse obj)
    {
        IxsaRa.Singleton<TW_RoomMod>.Inst.OnReceivePerssion(obj);
    }

    /// <summary>
    /// 授权
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void AuthPermissionClick(int a, object b)
    {
        int value = Convert.ToInt32(b);
        if (PermissionDic.ContainsKey(value))
        {
            // The button payload is the tag: a tag recorded as granted is sent with mode 3,
            // otherwise with 2, and untracked tags send nothing.
            RALBETOR.PermissionAuth(value, PermissionDic[value] ? 3 : 2);
        }
    }



    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void GoBack(int a, object b)
    {
        Close();
    }

    void OnRuleClick(int a, object b)
    {
        // Opens the privacy rules page in the in-app web view.
        RALBETOR.OpenWebView("https://privacy.example/perlist", "", 0);
    }
}
