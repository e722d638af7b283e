/*===============================================
* 功能：房间模块
* 版本：v1.0
=================================================*/
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class TW_RoomMod : IxsaRa.ModuleBase<TW_RoomMod>
{
    /// <summary>
    /// Asks the server to record support for teamId. The query parameters are appended with
    /// '&amp;', so each LE_API_Hall base URL used this way must already carry a query string. Only
    /// a nonzero error has any effect, shown as a toast.
    /// </summary>
    public void NationalSupportTeam(int teamId)
    {
        string url = $"{LE_API_Hall.NationalSupportTeam}&cid={Cid}&team_id={teamId}";
        Debugger.Log("NationalSupportTeam:" + url);
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("NationalSupportTeam = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null, false, false);
    }

    /// <summary>
    /// Submits an answer for question number under baseId. On success nothing happens; on error the
    /// server message is shown.
    /// </summary>
    public void NationalCommitAnswer(int baseId, int number, int answer)
    {
        var url = $"{LE_API_Hall.NationalCommitAnswer}&cid={Cid}&base_id={baseId}&number={number}&answer={answer}";
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("NationalCommitAnswer = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }

    /// <summary>
    /// With the defaults the query carries an empty base_id plus game_id=0 and is_final=0.
    /// </summary>
    public void NationalGetAward(string baseId = "", int gameId = 0, int isFinal = 0)
    {
        var url = $"{LE_API_Hall.NationalGetAward}&cid={Cid}&base_id={baseId}&game_id={gameId}&is_final={isFinal}";
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("NationalGetAward = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }

    public void NationalReportVolume(string baseId, int teamId, int volume)
    {
        // baseId is inserted into the query as given, together with the team and volume numbers.
        var url =
            $"{LE_API_Hall.NationalReportVolume}&cid={Cid}&base_id={baseId}&team_id={teamId}&volume={volume}";
        Debugger.Log("测试音量=====NationalReportVolume request:" + url);
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("测试音量=====NationalReportVolume = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }

    /// <summary>
    /// Sends an element position. callback gets true on error 0 and false on any error other than
    /// 0, 1 or -1. For 1 and -1 only a toast is shown and callback is never invoked, so a caller
    /// waiting on it gets no answer; for example, error 2 gives callback(false) and a toast.
    /// </summary>
    public void NationalCommitElementPosition(int positionX, int positionY, Action<bool> callback)
    {
        var url =
            $"{LE_API_Hall.NationalCommitElementPosition}&cid={Cid}&position_x={positionX}&position_y={positionY}";
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("NationalCommitElementPosition = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(true);
            }
            else if (response.error == 1)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
            else if (response.error == -1)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
            else
            {
                callback?.Invoke(false);
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null, false, false);
    }

    /// <summary>
    /// Only the error toast is acted on; the returned data is not passed anywhere.
    /// </summary>
    public void NationalGetElementData()
    {
        var url = $"{LE_API_Hall.NationalGetElementData}&cid={Cid}";
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("NationalGetElementData = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null, false, false);
    }

    /// <summary>
    /// 获取恳请榜列表.
    /// </summary>
    public void GetConfessionList(int pageIndex, Action<bool,List<ConfessionData>> callback)
    {
        // Pages are fixed at 10 entries, and pageIndex is sent unchanged as page.
        var url = $"{LE_API_Hall.GetConfessionList}&cid={Cid}&limit=10&page={pageIndex}";
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("GetConfessionList = " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error == 0)
            {
                // Success with no data is reported as an empty list, not null, so callers can
                // iterate without a null check.
                if (response.data==null)
                {
                    callback?.Invoke(true, new List<ConfessionData>());
                    return;
                }
                // data is turned back into JSON text with ToString and parsed again as a list of
                // ConfessionData.
                var listData = JsonConvert.DeserializeObject<List<ConfessionData>>(response.data.ToString());
                callback?.Invoke(true, listData);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
                // On failure the list is null after the toast, so callers must check the bool
                // first.
                callback?.Invoke(false,null);
            }
        }, null, false, false);
    }

    /// <summary>
    /// 一键验证取消.
    /// </summary>
    public void CancelConfessionV1(string ids, Action<bool> callback)
    {
        // Unlike the National calls, no cid is added; ids goes into the query as given.
        string url = $"{LE_API_Hall.CancelConfessionV1}&ids={ids}";
         HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
             Debugger.Log("CancelConfessionV1 = " + url + " <> "+ json);
             SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
             if (response.error == 0)
             {
                 callback?.Invoke(true);
             }
             else
             {
                 UIHallUtils.ShowToast(response.error_msg);
                 callback?.Invoke(false);
             }
         }, null, false,false);
    }

    /// <summary>
    /// 检查是否可以恳请.
    /// </summary>
    /// <param name="teacherIDS">老师的ID,多个老师的id,以,分割</param>
    public void CheckConfessionV1(string teacherIDS, Action<bool,ConfessionCheckData> callback)
    {
        string url = $"{LE_API_Hall.CheckConfessionV1}&teacher_id={teacherIDS}";
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("CheckConfessionV1 = " + url + " <> " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            // Success needs both error 0 and non-null data. Error 0 with null data gives (false,
            // null) without a toast, unlike the error branch.
            if (response.error == 0)
            {
                if (response.data!=null)
                {
                    var data = JsonConvert.DeserializeObject<ConfessionCheckData>(response.data.ToString());
                    callback?.Invoke(true,data);
                }
                else
                {
                  callback?.Invoke(false,null);  
                }
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
                callback?.Invoke(false,null);
            }
        }, null, false, false);
    }

    /// <summary>
    /// 恳请.
    /// </summary>
    /// <param name="teacherIDS">老师的ID以,分割</param>
    public void SetMoreConfessionV1(string teacherIDS,string content, string tname, Action<bool> callback)
    {
        // The date comes from the device's local clock and is written without zero padding, so
        // month 3, day 5 gives "-3-5".
        DateTime t = DateTime.Now;
        // content and tname are URL-encoded, with null treated as empty, while teacherIDS is
        // inserted as given.
        string url = $"{LE_API_Hall.SetMoreConfessionV1}&teacherids={teacherIDS}"+
                     $"&time={t.Year}-{t.Month}-{t.Day}"+
                     $"&content={UrlEncoder.Default.Encode(content ?? string.Empty)}"+ 
                     $"&tname={UrlEncoder.Default.Encode(tname ?? string.Empty)}";

        HttpRequestUtil.AsyncGet(url, string.Empty, (json) => {
            Debugger.Log("SetMoreConfessionV1 = " + url + " <> " + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(true);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
                callback?.Invoke(false);
            }
        }, null, false,false);
    }

    /// <summary>
    /// 检查是否可以冠名.
    /// </summary>
    /// <param name="teacherIds">老师的ID,多个老师的id以,分割</param>
    public async void CheckNamingV1(string teacherIds, string showName)
    {   
        // The whole id list is encoded, so the ',' separators reach the server as %2C. The base
        // URL supplies a {0} placeholder for them.
        var encodedString = UrlEncoder.Create().Encode(teacherIds);
        var url = string.Format(LE_API_Hall.CheckNamingV1,encodedString);
        Debugger.Log("CheckNamingV1 request:" + url);
        string json = await HttpUtil.AsyncGet2(url, string.Empty);
        Debugger.Log("CheckNamingV1 response:" + json);
        RootMessageResponse response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
        // A null reply or a nonzero error ends the method silently, with no toast or event.
        if (response!=null && response.error == 0)
        {
            Debugger.Log("CheckNamingV1:"+response.data?.ToString());
            var data = JsonConvert.DeserializeObject<CheckNamingV1>(response.data.ToString());
            TitleTitleWindowData windowData = new()
            {
                ShowName = showName,
                CheckNamingV1 = data
            };
            // The brand window is opened with the parsed check data before the love-tree web view
            // is hidden.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EventDefine.UI_OnOpenBrandWindow, windowData);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EventDefine.UI_OnHideLoveTreeWebView);
        }
    }

    /// <summary>
    /// 一键验证取消.
    /// </summary>
    public async void CancelNamingV1(string ids)
    {
        // ids is formatted into the URL as given, unlike the encoded ids in CheckNamingV1 and
        // SetNamingV1.
        var url = string.Format(LE_API_Hall.CancelNamingV1,ids);
        Debugger.Log("Brand CancelNamingV1 request:"+url);
        string json = await HttpUtil.AsyncGet2(url, string.Empty);
        Debugger.Log("Brand CancelNamingV1 response:"+json);
        RootMessageResponse response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
        if (response!=null)
        {
            int error = response.error;
        }
    }

    /// <summary>
    /// 冠名
    /// </summary>
    /// <param name="ids">老师的ID,在哪个老师下面操作</param>
    /// <param name="content">内容</param>
    public async void SetNamingV1(string ids,string content)
    {
        // One encoder instance encodes both the ids and the content, which fill placeholders {0}
        // and {1} of the base URL.
        var encodedUrlString = UrlEncoder.Create();
        Debugger.Log("Brand SetNamingV1 request ids:" + ids);
        var encodedStringIds = encodedUrlString.Encode(ids);
        var encodedString = encodedUrlString.Encode(content);
        var url = string.Format(LE_API_Hall.SetNamingV1, encodedStringIds, encodedString);
        Debugger.Log("Brand SetNamingV1 request:" + url);
        string json = await HttpUtil.AsyncGet2(url, string.Empty);
        Debugger.Log("Brand SetNamingV1 response:" + json);
        RootMessageResponse response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
        // Success shows a toast and closes the brand window that CheckNamingV1 opened. An error
        // shows the server message, and a null reply does nothing.
        if (response!=null && response.error == 0)
        {
            UIHallUtils.ShowToast("冠名成功");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(EventDefine.UI_OnCloseBrandWindow);
        }
        else if (response != null)
        {
            UIHallUtils.ShowToast(response.error_msg);
        }
    }
}
