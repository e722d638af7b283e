/*
 * Long-press menu for an image in chat. Open stores the sender's uid, nickname and image URL from
 * a MsgImageLongPressHandlerData and loads the prefab. OnInit wires the buttons, and OnShow shows
 * an @-mention row only when the sender is not the current user. Saving downloads the image in a
 * coroutine, writes it under the resources path and hands the file to the album saver, whose reply
 * comes back through a string message listener.
 */
using System;
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Payload passed as Open's param; a null Url makes OnShow call Close.
/// </summary>
public class MsgImageLongPressHandlerData
{
    public int Uid;
    public string NickName;
    public string Url;
}

/// <summary>
/// 图片长按菜单
/// </summary>
public class DlgMsgImageLongPressHandler : DlgBase
{
    private int _uid;
    private string _url;
    private string _nickName;
    private string _msg;
    /// <summary>
    /// Shared instance; the fields above keep their values from one opening to the next.
    /// </summary>
    public static DlgMsgImageLongPressHandler _ins = new DlgMsgImageLongPressHandler();

    private UIText _nameUIText;
    private UIText _nameToMsgUIText;
    private GameObject _msgToSomeBody;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // The as-cast yields null for any other param type, and then the previous opening's values
        // stay in place.
        var data = param as MsgImageLongPressHandlerData;
        if (data != null)
        {
            _nickName = data.NickName;
            _uid = data.Uid;
            _url = data.Url;
        }

        LoadPrefab("DlgMsgImageLongPressHandler", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var gameObject = m_Dlg.relatedGameObject;
        // relatedGameObject order from the prefab: 0 is the mention row, 1 holds its label.
        _msgToSomeBody = gameObject[0];
        _nameToMsgUIText = gameObject[1].GetComponent<UIText>();

        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 200, OnSaveToLocaleBtnClick);
        SetEvent(10, 300, OnAddToExpressionBtnClick);
        SetEvent(10, 500, OnMsgToSomebodyBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        if (_url == null)
        {
            Close();
        }

        // The mention row is shown only when the sender's uid differs from the logged-in user's
        // uid.
        if (Selrevio.Const.Store.userData.uid != _uid)
        {
            _msgToSomeBody.SetActive(true);
            _nameToMsgUIText.SetText("@" + _nickName);
        }
        else
        {
            _msgToSomeBody.SetActive(false);
        }
    }

    private void OnSaveToLocaleBtnClick(int a, object b)
    {
        Debugger.Log("OnSaveToLocaleBtnClick:" + _url);
        // The download coroutine is started on UIManager.instance.
        UIManager.instance.StartCoroutine(WriteImageToLocal());
    }

    private void OnAddToExpressionBtnClick(int a, object b)
    {
        TW_RoomMod.Inst.PlayFaceAdd(_url);
    }

    private void OnMsgToSomebodyBtnClick(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PullUpNativeKeyBoard",
            "@" + _nickName); //控制显示输入框pr
        Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

    IEnumerator WriteImageToLocal()
    {
        UnityWebRequest request = UnityWebRequest.Get(_url);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            // 下载成功，保存到文件
            string[] array = _url.Split('?', StringSplitOptions.None);
            if (array.Length == 0)
            {
                yield break;
            }

            string[] s = array[0].Split('.', StringSplitOptions.None);
            if (s.Length == 0)
            {
                yield break;
            }

            string suffix = s[s.Length - 1];
            // Files go in a DowLoadImage folder under AppConst.resourcesPath, which is created on
            // the first save.
            string path = Path.Combine(AppConst.resourcesPath, "DowLoadImage");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            var now = DateTime.Now;
            // The name is the local time parts joined without padding, so month 3 is written as
            // "3", not "03".
            var time = string.Format("{0}{1}{2}{3}{4}{5}", now.Year, now.Month, now.Day, now.Hour, now.Minute,
                now.Second);
            string filePath = Path.Combine(path, time + "." + suffix);
            File.WriteAllBytes(filePath, request.downloadHandler.data);

            // The listener is in place before SaveImageToAlbum starts, and OnSaveToAlbumFinish
            // removes it again.
            AMessageProcess.AddMessageListenerStr(21, OnSaveToAlbumFinish);
            RALBETOR.SaveImageToAlbum(filePath);
        }
        else
        {
            // A failed download is only logged; the user sees no toast.
            Debugger.Log("Error downloading  asset: " + request.error);
        }
    }

    void OnSaveToAlbumFinish(string param)
    {
        // Removes itself so the listener lives for one save only.
        AMessageProcess.DelMessageListenerStr(21, OnSaveToAlbumFinish);
        var dat = JsonConvert.DeserializeObject<SDKBackData>(param);
        // Code 0 shows the returned message; a null result or any other code shows a fixed failure
        // text.
        UIHallUtils.ShowToast(dat != null && dat.code == 0 ? dat.message : "保存失败");
    }
}
