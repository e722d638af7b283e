/*
 * Holds the hall's personal-profile state and wraps the server calls behind it: own user info, the
 * personal function list, dress-up items, footprints, the private-message switch, transaction
 * records, other users' home pages, profile edits and photo, video and avatar uploads. Most
 * methods add a query fragment to an endpoint from Const.LE_API_Hall and send it through
 * HttpRequestUtil.AsyncGet or POSTAsync. They parse a RootResponse envelope whose error field is
 * zero on success, then parse its data member again into a typed model. The result goes to a
 * caller callback or is broadcast through LE_Event_Mgr. State lives in MyUserInfoResponse, the
 * MyPrecious fields, the m_PersonalDressList cache and the transaction menu and per-type record
 * map. Image uploads first pass through ImgToBase64String and GetContentTypeFromExtension to build
 * a percent-encoded data URI.
 */
using HttpResponse = Selrevio.Proto.RootMessageResponse;
using System.Collections.Generic;
using IxsaRa;
using LitJson;
using NIM.Session;
using Newtonsoft.Json;
using System;
using System.IO;
using NIM;
using System.Threading.Tasks;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using System.Text.Unicode;
using System.Text.Encodings.Web;
using Const = Selrevio.Const;
using User = NIM.User;

public class ContactSessionData
{
    public string id; //账户ID
    public int unreadCount; //未读消息数
    public string msgId; //消息id 红点
    public NIMMessageType msgType; //消息类型
    public long timeTag; //时间
    public string content; //文本
    public User.UserNameCard card; //名片
    public SessionInfo sessionInfo;
    /// <summary>
    /// Starts false for every new entry; nothing in this class sets it.
    /// </summary>
    public bool isUpdate = false; //是否需要修改列表
}

/// <summary>
/// 我的模块
/// </summary>
public class TW_MyMod : ModuleBase<TW_MyMod>
{
    /// <summary>
    /// 新用户个人信息
    /// </summary>
    public string MyPreciousTitle;
    /// <summary>
    /// Set by GetMyList together with MyPreciousTitle when an entry with the collection title
    /// arrives; stays null until then.
    /// </summary>
    public string MyPreciousUrl;
    /// <summary>
    /// Cache for GetPersonalDressList: null means not fetched yet, so the first successful call
    /// fills it and later calls reuse it without a request.
    /// </summary>
    public List<PersonalDressNav> m_PersonalDressList = null;
    /// <summary>
    /// Replaced on each successful GetMyUserInfo and sent as the payload of UI_GetMyUserInfo; a
    /// failed call leaves the old value.
    /// </summary>
    public MyUserInfoResponse MyUserInfoResponse;

    /// <summary>
    /// 交易记录相关
    /// </summary>
    public List<TransactionRecordMenu> mTransactionRecordMenus;
    /// <summary>
    /// Keyed by transaction type; each value grows as later pages arrive and is rebuilt when page 1
    /// is loaded again.
    /// </summary>
    public Dictionary<int, List<TransactionData>> mTransactionRecordMap;
    public Dictionary<int, int> mTransactionTypePageIndexMap;

    /// <summary>
    /// Keys are lower-case extensions with the leading dot, the form Path.GetExtension returns;
    /// GetContentTypeFromExtension lower-cases its input before looking it up.
    /// </summary>
    private static readonly Dictionary<string, string> _mimeTypes = new Dictionary<string, string>
    {
        { ".txt", "text/plain" },
        { ".html", "text/html" },
        { ".css", "text/css" },
        { ".js", "application/javascript" },
        { ".json", "application/json" },
        { ".jpg", "image/jpeg" },
        { ".jpeg", "image/jpeg" },
        { ".png", "image/png" },
        { ".gif", "image/gif" },
        { ".svg", "image/svg+xml" },
        { ".mp3", "audio/mpeg" },
        { ".ogg", "audio/ogg" },
        { ".mp4", "video/mp4" },
        { ".mpg", "video/mpeg" },
        { ".pdf", "application/pdf" },
        { ".doc", "application/msword" },
        { ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
        { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
        { ".xls", "application/vnd.ms-excel" },
        { ".ppt", "application/vnd.ms-powerpoint" },
        { ".pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
        { ".zip", "application/zip" },
        { ".rar", "application/x-rar-compressed" },
        { ".tar", "application/x-tar" },
        { ".wav", "audio/wav" },
        { ".xml", "application/xml" }
    };

    public void GetMyUserInfo()
    {
        var url = Const.LE_API_Hall.MyUserIndexInfo;

        HttpRequestUtil.AsyncGet(url, "", (json) =>
        {
            Debugger.Log("MyUserInfo===" + json);
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

            // An empty reply or a non-zero error returns without dispatching UI_GetMyUserInfo, which
            // leaves the previous MyUserInfoResponse in place.
            if (root == null || root.error != 0)
            {
                return;
            }

            // The envelope's data member is turned back into text and parsed a second time into
            // the typed model; most methods below repeat this two-step parse.
            this.MyUserInfoResponse = JsonConvert.DeserializeObject<MyUserInfoResponse>(root.data.ToString());

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(AppEvent.UI_GetMyUserInfo, this.MyUserInfoResponse);
        });
    }

    /// <summary>
    /// 获取个人模块功能列表
    /// </summary>
    public void GetMyList()
    {
        var url = Const.LE_API_Hall.MyList;

        HttpRequestUtil.AsyncGet(url, "", (json) =>
        {
            Debugger.Log("MyList===" + json);

            try
            {
                // Any exception while parsing ends in the catch below, including one from a null
                // envelope reaching root.data, so a bad reply dispatches nothing.
                RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

                if (root != null)
                {
                    if (root.error != 0)
                    {
                        return;
                    }
                }

                MyListResponse value =
                    JsonConvert.DeserializeObject<MyListResponse>(root
                        .data
                        .ToString());

                if (value != null)
                {
                    // Titles are matched as exact strings; if several entries share a title, the
                    // last one's values remain.
                    foreach (var item in value.myList)
                    {
                        if (item.title == "珍藏馆")
                        {
                            this.MyPreciousTitle = item.title;
                            this.MyPreciousUrl = item.url;
                        }

                        // The entry's reddot value is broadcast as the payload so the dress-up red
                        // dot can refresh without another request.
                        if (item.title == "个性装扮")
                        {
                            LE_Single<LE_Event_Mgr>.Get()
                            .DispatchEvent(AppEvent.UI_RefreshMyPersonalDressRedDot, item.reddot);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        });
    }

    /// <summary>
    /// 获取大厅Tab个性装扮列表
    /// </summary>
    public void GetPersonalDressList(Action callback = null)
    {
        // Only a null cache triggers a request; on a non-zero error the callback is skipped and
        // the cache stays null, so the next call tries again.
        if (m_PersonalDressList == null)
        {
            HttpRequestUtil.AsyncGet(Const.LE_API_Hall.PersonalDressList, "", (json) =>
            {
                var jsonData = JsonConvert.DeserializeObject<PersonalDressRootResponse>(json);

                Debugger.Log("GetPersonalDressList:" + json);

                if (jsonData.error == 0)
                {
                    m_PersonalDressList = jsonData.data.nav;

                    callback?.Invoke();
                }
            });
        }
        else
        {
            // With the list already cached the callback runs at once, before this method returns.
            callback?.Invoke();
        }
    }

    /// <summary>
    /// 根据类型获取个性装扮列表
    /// </summary>
    /// <param name="type">个性装扮类型</param>
    /// <param name="callback">回调</param>
    public void GetPersonalDressListByType(string type, Action<List<PersonalDressListData>> callback = null)
    {
        var url = Const.LE_API_Hall.PersonalDressList;

        // Most requests here pass parameters as a query fragment that starts with '&'.
        var param = "&type=" + type;

        // Uses the same endpoint as GetPersonalDressList, adds the type and reads data.list
        // instead of data.nav; the cached nav list is not touched.
        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            var jsonData = JsonConvert.DeserializeObject<PersonalDressRootResponse>(json);

            if (jsonData.error == 0)
            {
                callback?.Invoke(jsonData.data.list);

            }
        });
    }

    /// <summary>
    /// 佩戴个性装扮与取消佩戴
    /// </summary>
    /// <param name="id">个性装扮id</param>
    /// <param name="type">个性装扮类型</param>
    /// <param name="status">1佩戴 0取消佩戴</param>
    public void WearPersonalDressByType(int id, string type, int status, Action callback = null)
    {
        var url = Const.LE_API_Hall.PersonalDressWear;

        // For example id 5, type "frame" and status 1 give "&type=frame&id=5&status=1".
        var param = string.Format("&type={0}&id={1}&status={2}", type, id, status);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

            if (root.error == 0)
            {
                callback?.Invoke();
            }
            else
            {
                // Failure only shows a toast; the callback runs on success alone.
                UIHallUtils.ShowToast("佩戴失败");
            }
        });
    }

    /// <summary>
    /// 永久期限续费
    /// </summary>
    /// <param name="id">个性装扮id</param>
    /// <param name="type">个性装扮类型</param>
    /// <param name="callback">回调</param>
    public void RenewPersonalDressByType(int id, string type, Action callback = null)
    {
        var url = Const.LE_API_Hall.PersonalDressRenewWear;

        // Also sends AppConst.platform; a non-zero error is silent and skips the callback.
        var param = string.Format("&type={0}&id={1}&platform={2}", type, id, AppConst.platform);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

            if (root.error == 0)
            {
                callback?.Invoke();
            }
        });
    }

    /// <summary>
    /// 获取足迹列表单页1-10数据
    /// </summary>
    /// <param name="page">页码</param>
    /// <param name="callback">回调</param>
    public void GetFootListPage(int page, Action<List<FootListResponse>> callback = null)
    {
        var url = Const.LE_API_Hall.GET_FOOTLISTPAGE;

        // Page size is fixed at 10 items.
        var param = string.Format("&page={0}&limit=10", page);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            Debugger.LogError(json);

            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

            if (root.error == 0)
            {
                var result = JsonConvert.DeserializeObject<List<FootListResponse>>(root.data.ToString());

                callback?.Invoke(result);
            }
            else
            {
                // On a server error the callback still runs, with an empty list instead of no
                // call.
                List<FootListResponse> result = new List<FootListResponse>();

                callback?.Invoke(result);
            }
        });
    }

    /// <summary>
    /// 获取全部足迹列表
    /// </summary>
    /// <param name="callback">回调</param>
    public void GetFootList(Action<List<FootListResponse>> callback = null, Action failCallback = null)
    {
        var url = Const.LE_API_Hall.GET_FOOTLIST;

        HttpRequestUtil.AsyncGet(url, "", (json) =>
        {
            // A null or empty reply goes to failCallback; a reply with a non-zero error instead
            // calls callback with an empty list.
            if (string.IsNullOrEmpty(json))
            {
                if (failCallback != null)
                {
                    failCallback();
                }
            }
            else
            {
                RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

                if (root.error == 0)
                {
                    var result = JsonConvert.DeserializeObject<List<FootListResponse>>(root.data.ToString());

                    callback?.Invoke(result);
                }
                else
                {
                    List<FootListResponse> result = new List<FootListResponse>();

                    callback?.Invoke(result);
                }
            }

        }, null, true);
    }

    //全分页
    public async void GetFullFootList(int count, Action<List<FootListResponse>> callback = null)
    {
        // Gathers footprint pages one at a time until the server runs out or count items are
        // collected, then calls back once with the trimmed list.
        List<FootListResponse> footList = new List<FootListResponse>();

        bool noMore = false;
        bool reachCount = false;

        int pageIndex = 1;
        // Handshake between the request callback and the polling loop below: set true before each
        // request and cleared when its reply arrives.
        bool getting = false;

        while (!noMore && !reachCount)
        {
            getting = true;
            var url = Const.LE_API_Hall.GET_FOOTLISTPAGE;

            // Pages ask for 20 items, while the check below ends the loop on a page with fewer
            // than 10.
            var param = $"&page={pageIndex}&limit=20";
            HttpRequestUtil.AsyncGet(url, param, (json) =>
            {
                getting = false;
                Debugger.LogError(json);

                RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

                if (root != null && root.error == 0)
                {
                    var result = JsonConvert.DeserializeObject<List<FootListResponse>>(root.data.ToString());

                    // A short page is taken as the last; its items are still appended below.
                    if (result.Count < 10)
                    {
                        noMore = true;
                    }

                    footList.AddRange(result);
                    // Example with count 25: page 1 gives 20 items (not reached), page 2 gives 20
                    // more for 40, so RemoveRange(25, 15) trims to 25 and the loop stops. A count
                    // of 0 is reached after the first page, and the trim empties the list.
                    reachCount = footList.Count >= count;
                    if (reachCount)
                    {
                        footList.RemoveRange(count, footList.Count - count);
                    }
                }
                else
                {
                    // A missing envelope or non-zero error ends the loop and keeps whatever pages
                    // were already gathered.
                    noMore = true;
                }
            });

            // Waits in 100 ms steps for the reply, so pages are requested strictly one after
            // another.
            while (getting)
            {
                await Task.Delay(100);
            }

            // The page index only advances while more items are still needed.
            if (!reachCount)
            {
                pageIndex++;
            }
        }
        // Runs once, with the full list, a partial list after an error, or an empty list.
        callback?.Invoke(footList);
    }

    /// <summary>
    /// 清空足迹列表
    /// </summary>
    /// <param name="callback">回调</param>
    public void ClearFootList(Action callback = null)
    {
        var url = Const.LE_API_Hall.CLEAR_FOOTLIST;

        HttpRequestUtil.AsyncGet(url, "", (json) =>
        {
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            if (root.error == 0)
            {
                // On success the toast shows the server's error_msg text.
                UIHallUtils.ShowToast(root.error_msg);
                callback?.Invoke();
            }
        });
    }

    /// <summary>
    /// 设置私信开关
    /// </summary>
    /// <param name="open"> 0 关闭  1开启</param>
    public void ImSetSwitch(int open)
    {
        // Unlike the other calls, the value is formatted into the URL template itself rather than
        // passed as a query fragment.
        var url = string.Format(Const.LE_API_Hall.SetSwitch, open);

        HttpRequestUtil.AsyncGet(url, "", (json) =>
        {
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            if (root.error == 0)
            {
                UIHallUtils.ShowToast(root.error_msg);
                ImSetSwitch data = JsonConvert.DeserializeObject<ImSetSwitch>(root.data.ToString());
                Debugger.Log("ImSetSwitch:" + data.open.ToString());
                // The server's confirmed switch state, not the requested one, is broadcast to the
                // message settings UI.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(AppEvent.UI_MsgSettingSwitchState, data.open);

                // Refreshes the module's own user info afterwards, which broadcasts
                // UI_GetMyUserInfo again with the new values.
                Singleton<TW_MyMod>.Inst.GetMyUserInfo();
            }
        });
    }

    /// <summary>
    /// 根据类型获取交易记录列表
    /// </summary>
    /// <param name="type">交易类型</param>
    /// <param name="page">页码</param>
    /// <param name="callback">回调 参数一(加载成功或失败) 参数二(当前页索引) 参数三(总页数)</param>
    public void GetTransactionRecordListByType(int type, int page = 1, Action<bool, int, int> callback = null)
    {
        string url = Const.LE_API_Hall.TransactionRecordList;
        string param = string.Format("&page={0}&type={1}", page, type);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            // If nothing is loaded yet the caller is told of the failure through the callback;
            // once data exists only a toast appears and the callback is skipped, so the shown list
            // stays as it was.
            if (string.IsNullOrEmpty(json))
            {
                if (mTransactionRecordMenus == null || mTransactionRecordMap == null)
                {
                    callback?.Invoke(false, 0, 0);
                }
                else
                {
                    // Page 1 counts as a refresh and later pages as loading more, which picks the
                    // toast text.
                    UIHallUtils.ShowToast(page == 1 ? "数据刷新失败" : "数据加载失败");
                }

                return;
            }

            TransactionRecordRootResponse root = JsonConvert.DeserializeObject<TransactionRecordRootResponse>(json);

            if (root.error == 0)
            {
                // Menus are replaced only when absent or when their count changes; a reply with
                // the same number of menus keeps the stored list.
                if (mTransactionRecordMenus == null || mTransactionRecordMenus.Count != root.menu.Count)
                {
                    mTransactionRecordMenus = root.menu;
                }

                if (mTransactionRecordMap == null)
                {
                    mTransactionRecordMap = new Dictionary<int, List<TransactionData>>();
                }

                //首页刷新时移除之前的数据
                if (page == 1)
                {
                    // Dropping the entry on page 1 sends the code to the else branch, so a refresh
                    // starts the type's list over.
                    mTransactionRecordMap.Remove(type);
                }

                // Later pages append to the stored list. For example, type 2 with 10 items from
                // page 1 holds 20 after page 2 adds 10 more.
                if (mTransactionRecordMap.ContainsKey(type))
                {
                    List<TransactionData> list = mTransactionRecordMap[type];
                    List<TransactionData> newList = new List<TransactionData>();
                    for (int i = 0; i < root.data.Count; i++)
                    {
                        newList.Add(root.data[i]);
                    }

                    list.AddRange(newList);
                    mTransactionRecordMap[type] = list;
                }
                else
                {
                    // Stores the reply's own list object, which later pages then append to.
                    mTransactionRecordMap.Add(type, root.data);
                }

                // The server's page and total page count are passed back so the caller can tell
                // whether more pages remain.
                callback?.Invoke(true, root.page, root.totalPage);
            }
            else
            {
                if (mTransactionRecordMenus == null || mTransactionRecordMap == null)
                {
                    callback?.Invoke(false, 0, 0);
                }
                else
                {
                    UIHallUtils.ShowToast(page == 1 ? "数据刷新失败" : "数据加载失败");
                }
            }
        });
    }

    /// <summary>
    /// 获取他人主页信息
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="callback"></param>
    public void GetUserHomePage(int uid, Action<UserHomePageData> callback)
    {
        string url = Const.LE_API_Hall.GetPersonalHomePage;
        string param = string.Format("&uid={0}", uid);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            // Trim strips every leading and trailing '(' and ')', so a reply of "({...})" becomes
            // plain "{...}" before parsing.
            json = json.Trim(new char[] { '(', ')' });
            Debugger.Log("GetUserHomePage=" + json);
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            
            if (root.error != 0)
            {
                // On error only the server's message is shown; the callback is not invoked.
                UIHallUtils.ShowToast(root.error_msg);
                return;
            }

            var data = JsonConvert.DeserializeObject<UserHomePageData>(root.data.ToString());

            callback?.Invoke(data);
        });
    }

    /// <summary>
    /// 获取他人主页个人资料
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="callback"></param>
    public void GetUserHomePageInformation(int uid, Action<UserMainData> callback)
    {
        string url = Const.LE_API_Hall.GetUserMaterial;
        string param = string.Format("&uid={0}", uid);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            json = json.Trim(new char[] { '(', ')' });
            Debugger.Log("GetUserHomePageInformation=" + json);
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);

            if (root.error != 0)
            {
                UIHallUtils.ShowToast(root.error_msg);
                return;
            }

            var data = JsonConvert.DeserializeObject<UserMainData>(root.data.ToString());

            callback?.Invoke(data);
        });
    }

   
    /// <summary>
    /// 获取用户工会信息
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="callback"></param>
    public void GetUserGroupInfo(int uid, Action<List<UserMainGroupDatum>> callback)
    {
        string url = Const.LE_API_Hall.GetUserGroup;
        string param = string.Format("&userId={0}", uid);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            json = json.Trim(new char[] { '(', ')' });
            Debugger.Log("GetUserGroupInfo=" + json);
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            
            if (root.error != 0)
            {
                UIHallUtils.ShowToast(root.error_msg);
                return;
            }

            var data = JsonConvert.DeserializeObject<List<UserMainGroupDatum>> (root.data.ToString());
            callback?.Invoke(data);
        });
    }
   
    /// <summary>
    /// 获取用户守护榜数据
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="callback"></param>
    public void GetUserEuDemon(int uid,Action<RootUserMainPatronData> callback)
    {
        string url = Const.LE_API_Hall.GetUserEuDemon;
        // Always asks for page 1.
        string param = string.Format("&uid={0}&page=1", uid);

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            json = json.Trim(new char[] { '(', ')' });
            Debugger.Log("GetUserEuDemon=" + json);
            // Parsed straight into its own envelope type, and the whole envelope, not just its
            // data, goes to the callback.
            RootUserMainPatronData root = JsonConvert.DeserializeObject<RootUserMainPatronData>(json);
            
            if (root.error != 0)
            {
                UIHallUtils.ShowToast(root.error_msg);
                return;
            }

            callback?.Invoke(root);
        });
    }


    /// <summary>
    /// 获取用户编辑页信息
    /// </summary>
    /// <param name="callback"></param>
    public void GetUserInfoEditPage(Action<UserInfoEditData> callback)
    {
        string url = Const.LE_API_Hall.GetPersonalAppInfo;
        string param = "";

        HttpRequestUtil.AsyncGet(url, param, (json) =>
        {
            Debugger.Log("GetUserInfoEditPage=" + json);
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            
            if (root.error != 0)
            {
                UIHallUtils.ShowToast(root.error_msg);
                return;
            }

            var data = JsonConvert.DeserializeObject<UserInfoEditData>(root.data.ToString());

            callback?.Invoke(data);
        });
    }

    /// <summary>
    /// 更新用户信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <param name="callback"></param>
    public async void UpdateUserInfo(string type, string value, Action<bool, string> callback)
    {
        string url = Const.LE_API_Hall.UpdateInfo;
        // type is concatenated without encoding, so it must not contain '&' or '='; value is percent-encoded.
        string param = "format=json" + "&type=" + type + "&value=" + UrlEncoder.Create().Encode(value) + "&";

        // POSTAsync returns the reply text; a null or empty reply returns without calling the
        // callback.
        var request = await HttpRequestUtil.POSTAsync(url,param);

        if (string.IsNullOrEmpty(request))
        {
            return;
        }

        RootResponse root = JsonConvert.DeserializeObject<RootResponse>(request);
        if (root.error != 0)
        {
            // Both outcomes pass the server's error_msg to the callback.
            callback?.Invoke(false, root.error_msg);
        }

        else
        {
            Debugger.Log("UpdateUserInfo success " + request);

            callback?.Invoke(true, root.error_msg);
        }
    }

    //上传照片
    public async void UploadPhoto(string path, Action<bool, string> callback)
    {
        //将图片转换为base64数据
        string base64 = ImgToBase64String(path);
        // ImgToBase64String returns an empty string for files over the size limit and null when
        // reading fails; both end here with the size toast and no callback.
        if (string.IsNullOrEmpty(base64))
        {
            UIHallUtils.ShowToast("文件大小超过6MB");
            return;
        }
        
        //step1: data:MIME类型;base64,最终图片信息
        string file_ext = Path.GetExtension(path);
        // For "a.PNG" the extension ".PNG" maps to "image/png", giving "data:image/png;base64,"
        // followed by the encoded bytes.
        string final_base64 = "data:" + GetContentTypeFromExtension(file_ext) + ";base64," + base64;
        // Percent-encoding keeps the ':', ';', ',' and base64 characters of the data URI from
        // breaking the form body.
        string final_control = UrlEncoder.Create().Encode(final_base64);

        //step2：编码url
        string param1 = "&img=" + final_control;

        //step3：上传图片走POST请求
        String request = await HttpRequestUtil.POSTAsync(Const.LE_API_Hall.UploadPhoto, param1);
        Debugger.Log("UploadPhoto " + request + " 结果");
        // An empty reply shows a toast and reports failure to the callback, unlike the profile
        // update and delete calls, which return silently.
        if (string.IsNullOrEmpty(request))
        {
            UIHallUtils.ShowToast("上传失败");
            callback?.Invoke(false, "上传失败");
            return;
        }

        // This reply type carries its message in msg rather than error_msg.
        PhotoUploadResponse root = JsonConvert.DeserializeObject<PhotoUploadResponse>(request);
        if (root.error != 0)
        {
            UIHallUtils.ShowToast(root.msg);
            callback?.Invoke(false, root.msg);
        }
        else
        {
            Debugger.Log("UploadPhoto success " + request);
            callback?.Invoke(true, root.msg);
        }
    }

    //删除照片
    public async void DelPhoto(string id, Action<bool, string> callback)
    {
        string url = Const.LE_API_Hall.DelPhoto;
        string param = "&id=" + id;

        var request = await HttpRequestUtil.POSTAsync(url, param);

        // An empty reply returns without calling the callback.
        if (string.IsNullOrEmpty(request))
        {
            return;
        }

        RootResponse root = JsonConvert.DeserializeObject<RootResponse>(request);
        if (root.error != 0)
        {
            callback?.Invoke(false, root.error_msg);
        }

        else
        {
            Debugger.Log("DelPhoto success " + request);

            callback?.Invoke(true, root.error_msg);
        }
    }

    //上传视频
    public async void UploadVideo(string filePath, Action<bool, string> callback)
    {
        // Sends the file as a multipart upload with the stored cookies, under the form field
        // "video" and the fixed file name "upload.mp4" whatever the source file is called.
        string result = await HttpRequestUtil.UploadFile(Const.LE_API_Hall.UploadVideo, filePath, Const.Store.SELREVIO_COOKIES, "video", "upload.mp4");
        if (!string.IsNullOrEmpty(result))
        {
            var response = JsonConvert.DeserializeObject<HttpResponse>(result);
            if (response.error != 0)
            {
                Debugger.LogError("UploadVideo error = " + result);
                callback?.Invoke(false, response.error_msg);
            }
            else
            {
                Debugger.Log("UploadVideo success " + result);
                callback?.Invoke(true, response.error_msg);
            }
        }
        else
        {
            // An empty reply is only logged; the callback is not invoked.
            Debugger.LogError("UploadVideo api 返回结果为空");
        }
    }

    public async void AddVideo(string url, Action<bool, string> callback)
    {
        // A '/' is put before the url, which is not encoded, so it must not contain '&' or '='.
        string param = "&url=/" + url + "&";
        Debugger.LogError(param);

        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AddVideo, param, (json) =>
        {
            if (!string.IsNullOrEmpty(json))
            {
                RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
                if (root.error != 0)
                {
                    Debugger.LogError("AddVideo error = " + json);
                    callback?.Invoke(false, root.error_msg);
                    return;
                }

                Debugger.Log("AddVideo success " + json);
                callback?.Invoke(true, root.error_msg);
            }
            else
            {
                // As with UploadVideo, an empty reply is logged and the callback is skipped.
                Debugger.LogError("AddVideo api 返回结果为空");
            }
        });
    }

    public async void DelVideo(Action<bool, string> callback)
    {
        string url = Const.LE_API_Hall.DelVideo;
        string param = "";

        // Sends an empty body; an empty reply returns without calling the callback.
        var result = await HttpRequestUtil.POSTAsync(url, param);
        if (string.IsNullOrEmpty(result))
        {
            return;
        }

        RootResponse root = JsonConvert.DeserializeObject<RootResponse>(result);
        if (root.error != 0)
        {
            Debugger.LogError("DelVideo error = " + result);
            callback?.Invoke(false, root.error_msg);
        }

        else
        {
            Debugger.Log("DelVideo success " + result);

            callback?.Invoke(true, root.error_msg);
        }
    }

    //上传头像
    public async void AvatarUpload(string path, Action<bool, string> callback)
    {
        //将图片转换为base64数据
        string base64 = ImgToBase64String(path);
        // Same size and read-failure handling as UploadPhoto, with its own toast text.
        if (string.IsNullOrEmpty(base64))
        {
            UIHallUtils.ShowToast("图片文件大小超过6MB");
            return;
        }
        //step1: data:MIME类型;base64,最终图片信息
        string file_ext = Path.GetExtension(path);
        string final_base64 = "data:" + GetContentTypeFromExtension(file_ext) + ";base64," + base64;
        // Built the same way as in UploadPhoto, with a trailing '&' added to the fragment below.
        string final_control = UrlEncoder.Create().Encode(final_base64);

        //step2：编码url
        string param1 = "&img=" + final_control + "&";
        Debugger.LogError(param1);

        //step3：上传图片走POST请求
        String request = await HttpRequestUtil.POSTAsync(Const.LE_API_Hall.AvatarUpload, param1);

        Debugger.Log("AvatarUpload " + request + " 结果");
        if (string.IsNullOrEmpty(request))
        {
            UIHallUtils.ShowToast("上传失败");
            callback?.Invoke(false, "上传失败");
            return;
        }

        AvatarUploadResponse root = JsonConvert.DeserializeObject<AvatarUploadResponse>(request);
        // Avatar replies signal success through code rather than error.
        if (root.code != 0)
        {
            Debugger.LogError("AvatarUpload error = " + request);
            UIHallUtils.ShowToast(root.msg);
            callback?.Invoke(false, root.msg);
        }
        else
        {
            Debugger.Log("AvatarUpload success " + request);
            callback?.Invoke(true, root.msg);
        }
    }

    //获取标签页
    public void GetGameLabelList(Action<GameLabelListResponse> callback)
    {
        string url = Const.LE_API_Hall.GetGameLabelList;
        string param = "";
        HttpRequestUtil.AsyncGet(url, param,  (json) =>
        {
            Debugger.Log("GetGameLabelList=" + json);
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            
            if (root.error != 0)
            {
                UIHallUtils.ShowToast(root.error_msg);
                return;
            }

            // Only a zero error reaches this parse; otherwise a toast shows and the callback is
            // skipped.
            var result = JsonConvert.DeserializeObject<GameLabelListResponse>(root.data.ToString());

            callback?.Invoke(result);
        });
    }
    //保存标签页面
    public async void SaveGameLabel(string ids, Action<bool, string> callback)
    {
        string url = Const.LE_API_Hall.SaveGameLabel;
        // ids is inserted unencoded, so it must not contain '&' or '='.
        string param = "&label_id=" + ids + "&";
        var request = await HttpRequestUtil.POSTAsync(url, param);
        if (string.IsNullOrEmpty(request))
        {
            // An empty reply returns without calling the callback.
            return;
        }
        Debugger.LogError("SaveGameLabel = " + request);

        RootResponse root = JsonConvert.DeserializeObject<RootResponse>(request);
        if (root.error != 0)
        {
            Debugger.LogError("SaveGameLabel error = " + request);
            callback?.Invoke(false, root.error_msg);
        }
        else
        {
            Debugger.Log("SaveGameLabel success " + request);
            callback?.Invoke(true, root.error_msg);
        }
    }

    /// <summary>
    /// 获取图片Base64
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public string ImgToBase64String(string path)
    {
        try
        {
            // Opens the file read-only; a missing or unreadable path throws into the catch below.
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);

            //上传的文件不得超过 6 MB
            long fileMB = file.Length;
            // 6291456 is 6 × 1024 × 1024 bytes, so a file of exactly 6 MB passes and anything
            // larger returns an empty string.
            if (fileMB > 6291456)
            {
                return string.Empty;
            }

            var size = file.Length;
            byte[] buffer = new byte[size];
            // Reads the whole file in one call into a buffer sized to its length; the size limit
            // above keeps the cast to int in range.
            file.Read(buffer, 0, (int)size);
            //文件流转base64
            var str = System.Convert.ToBase64String(buffer);
            Debugger.Log("获取当前图片base64为---" + str);
            return str;
        }
        catch(Exception e)
        {
            Debugger.Log("ImgToBase64String 转换失败:" + e.Message);
            // Failure returns null, while an oversize file returns an empty string; the upload
            // methods treat both alike through string.IsNullOrEmpty.
            return null;
        }
    }
    public static string GetContentTypeFromExtension(string fileExtension)
    {
        // Lower-casing lets ".JPG" match ".jpg"; an unknown extension, or the empty one
        // Path.GetExtension gives a name without a dot, falls through to the default below.
        if (_mimeTypes.TryGetValue(fileExtension.ToLower(), out var mimeType))
        {
            return mimeType;
        }
        return "application/octet-stream"; // 默认的MIME类型
    }
}
