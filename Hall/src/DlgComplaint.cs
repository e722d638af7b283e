/*
 * Collects a complaint and submits it as a GET request built from a URL template. Open sets one of
 * two modes: reporting a user, when param carries a uid and name as DlgChatSetting passes them, or
 * reporting the current room from TW_RoomMod. The category comes from the type buttons, and the
 * text is URL-escaped and required. A zero error in the JSON reply clears the mode and closes the
 * dialog through GoBack, which pops the shared UI name stack.
 */
using System;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using Selrevio.Proto;
using Selrevio;
using Selrevio.Const;
using Newtonsoft.Json;

public class DlgComplaint : DlgBase
{
    private int _userId;
    private string _userName;
    private string _cid;
    private bool _isFromChatSetting;

    private ComplaintType _sheZheng = ComplaintType.SheZheng;
    private ComplaintType _sheHuang = ComplaintType.SheHuang;
    private ComplaintType _ruMa = ComplaintType.RuMa;
    private ComplaintType _waRen = ComplaintType.WaRen;
    private ComplaintType _taoXian = ComplaintType.TaoXian;
    private ComplaintType _weiChengNian = ComplaintType.WeiChengNian;
    private ComplaintType _other = ComplaintType.Other;
    /// <summary>
    /// Category sent with the report; it starts as SheZheng and keeps the last choice across
    /// openings, since the instance is shared.
    /// </summary>
    private ComplaintType _chooseType = ComplaintType.SheZheng;

    public static DlgComplaint _ins = new DlgComplaint();
    public override void Open(Action closeF, Transform trs, object param)
    {
        // Closes the three gift display dialogs before loading this one.
        DlgShowGiftBarrage._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();

        LoadPrefab("DlgComplaint", closeF, trs);
        // A non-null param is object[] { int uid, string name } for reporting a user; null reports
        // the current room. The flag is cleared for a room report and after a successful submit.
        if (param != null)
        {
            _isFromChatSetting = true;
            var data = (object[])param;
            _userId = (int)data[0];
            _userName = (string)data[1];
        }
        else
            _isFromChatSetting = false;
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] related = m_Dlg.relatedGameObject;
        // Both related[0] and related[8] are input fields; only the text from [8] is required and
        // sent.
        m_Cmp["ComplaintUser"] = related[0].GetComponent<UIInputField>();
        m_Cmp["SheZhengButton"] = related[1].GetComponent<UIButton>();
        m_Cmp["SheHuangButton"] = related[2].GetComponent<UIButton>();
        m_Cmp["RuMaButton"] = related[3].GetComponent<UIButton>();
        m_Cmp["WaRenButton"] = related[4].GetComponent<UIButton>();
        m_Cmp["TaoXianButton"] = related[5].GetComponent<UIButton>();
        m_Cmp["WeiChengNianButton"] = related[6].GetComponent<UIButton>();
        m_Cmp["OtherButton"] = related[7].GetComponent<UIButton>();
        m_Cmp["ComplaintContent"] = related[8].GetComponent<UIInputField>();
        m_Cmp["Name"] = related[9].GetComponent<UIText>();

        SetEvent(22, 0, OnComplaintTypeButtonClick);
        SetEvent(10, 10, OnUploadButton);
        SetEvent(10, -1, GoBack);
    }
    private void GoBack(int a, object b)
    {
        Close();
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
    }
    public override void NativeBackBtnEvent(object b = null)
    {
        if (DlgBase.TopUIName == mz_Name)
            GoBack(0, null);
    }
    private void OnComplaintTypeButtonClick(int a, object b)
    {
        // b must be a boxed int and is cast straight to ComplaintType, so, for example, 3 selects
        // whichever member has value 3, with no range check.
        int i = (int)b;
        _chooseType = (ComplaintType)i;
        Debugger.Log("Choise ComplaintType:" + _chooseType);
    }

    public override void OnShow()
    {
        base.OnShow();
        if (_isFromChatSetting)
        {
            Tp<UIText>.Get(m_Cmp["Name"]).text = _userName;
        }
        else
            Tp<UIText>.Get(m_Cmp["Name"]).text = Singleton<TW_RoomMod>.Inst.RoomInfo.Title;
    }

    private void OnUploadButton(int a, object b)
    {
        var content = Tp<UIInputField>.Get(m_Cmp["ComplaintUser"]).text;

        // Escaping happens before the empty check: empty input stays empty and is rejected, while
        // a single space becomes "%20" and passes.
        var complaintContent = Uri.EscapeDataString(Tp<UIInputField>.Get(m_Cmp["ComplaintContent"]).text);
        if (complaintContent.Length == 0)
        {
            UIHallUtils.ShowToast("请填写文字描述~");
            return;
        }

        string url;

        //举报主播时，传主播uid
        if (_isFromChatSetting)
        {
            // Template arguments in order: escaped text, category as int, a fixed 2, target uid,
            // an empty string, then either an empty string or the room's Cid.
            url = string.Format(LE_API_Hall.Complaint, complaintContent, (int)_chooseType, 2, _userId, "", "");
        }
        else
        {
            url = string.Format(LE_API_Hall.Complaint, complaintContent, (int)_chooseType, 2, Singleton<TW_RoomMod>.Inst.RoomInfo.Uid, "", Singleton<TW_RoomMod>.Inst.RoomInfo.Cid);
        }

        // The response text is parsed as RootResponse; any nonzero error returns early and leaves
        // the form open with its text.
        var result = HttpRequestUtil.GET(url);
        if (JsonConvert.DeserializeObject<RootResponse>(result).error != 0)
            return;
        _isFromChatSetting = false;
        GoBack(0, null);
    }
}
