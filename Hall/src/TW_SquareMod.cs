/*
 * Wraps the HTTP endpoints of the square feed: publishing posts and comments, fetching labels,
 * emotions, pinned, recommended and label post lists, post details and comment pages, and liking
 * or collecting posts. Each request method builds a URL from a constant, awaits a GET or POST,
 * logs both sides, and treats a parsed response with code 0 as success. The typed result goes
 * either to the caller's callback or out as a named event on LE_Event_Mgr. Media picked through
 * the native SDK is broadcast from OnPhotoFinish, then UploadMediaAttachment sends each file to
 * OSS and keeps batch progress and success in public fields guarded by LockObject. A label page
 * needs both its tab and detail requests; two private flags record each success, and
 * ClearSquareLabelLoadState resets them before the page is loaded again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ILCode.Hall.Msg.Http.Square;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton-style module; Init and Clear add nothing beyond the base module behaviour.
/// </summary>
public class TW_SquareMod : IxsaRa.ModuleBase<TW_SquareMod>
{
    /// <summary>
    /// Set by SquarePostLabelDetail on success and read by CheckSquareLabelData; cleared only by
    /// ClearSquareLabelLoadState.
    /// </summary>
    private bool _isSquareLabelDetailDataLoaded = false;
    /// <summary>
    /// Tab counterpart of the detail flag above; both must be true before the loaded-state event is
    /// sent.
    /// </summary>
    private bool _isSquareLabelTabDataLoaded = false;
    /// <summary>
    /// Set under LockObject when every file of a batch has reported an uploaded path.
    /// </summary>
    public bool IsAliyunOssUploadSuccess = false;
    public string CurrentBizId = null;
    /// <summary>
    /// Fraction in 0 to 1 written from upload progress callbacks; reset to 0 when an upload fails.
    /// </summary>
    public float UploadProgress = 0;
    /// <summary>
    /// True from the start of UploadMediaAttachment until a failure clears it.
    /// </summary>
    public bool isUpload = false;
    /// <summary>
    /// The post data of the batch now being uploaded, kept so other code can read it while files
    /// are in flight.
    /// </summary>
    public SquarePostData SquarePostData = null;
    
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #region 发送动态
    //获取标签
    public async void SquareGroupGetLabels(int type,int groupId)
    {
        // The format string takes type as argument 0 and groupId as argument 1.
        var url = string.Format(Selrevio.Const.LE_API_Hall.SquareGroupGetLabels, type, groupId);
        Debugger.Log("SquareGroupGetLabels request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquareGroupGetLabels response:" + rsp);
        // Success is code 0 here; the whole parsed model, not only its data, goes to listeners.
        var model = Newtonsoft.Json.JsonConvert.DeserializeObject<SquareGroupGetLabels>(rsp);
        if (model != null && model.code == 0)
        {           
         
            // Nothing is sent when the request fails, so listeners get no failure signal.
            LE_Event_Mgr.Get().DispatchEvent("UI_GetSquarePostLabels", model);   
        }
    }

    //获取表情
    public async void SquareGetEmotion()
    {
        var url = Selrevio.Const.LE_API_Hall.GetEmotion;
        // The endpoint URL is used as is, with no parameters.
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquareGroupGetLabels response:" + rsp);
        var model = Newtonsoft.Json.JsonConvert.DeserializeObject<GetEmotionResponse>(rsp);
        // This response type reports success in its error field, 0 meaning success, unlike the
        // code field of the other responses.
        if (model != null && model.error == 0)
        {          
            LE_Event_Mgr.Get().DispatchEvent("UI_GetEmotion", model.data);   
        }
    }

 

    /// <summary>
    /// Every argument is put into the endpoint's format string in the order listed, so the format
    /// string's placeholders must follow that order.
    /// </summary>
    public async void SquareSavePost(string postContent, string bizId, int groupId,
        string labelStr, string latitude, String longitude, int parentPostId, int releaseType,
        int attachmentCount)
    {
        //保存动态
        var rsp = await Selrevio.HttpRequestUtil.POSTAsync(string.Format(Selrevio.Const.LE_API_Hall.SquareSavePost,
            postContent, bizId, groupId, labelStr,
            latitude, longitude, parentPostId, releaseType,
            attachmentCount), string.Empty);
        Debugger.Log("SquareSavePost:" + rsp);
        // An empty response ends the call with no toast at all, so the user gets no result message
        // in that case.
        if (string.IsNullOrEmpty(rsp))
        {
            return;
        }

        var model = Newtonsoft.Json.JsonConvert.DeserializeObject<SquareSavePostResponse>(rsp);
        if (model != null && model.code == 0)
        {
            // Only a toast is shown; no event or callback tells the caller about the outcome.
            UIHallUtils.ShowToast("发帖成功!");
        }
        else
        {
            UIHallUtils.ShowToast("发帖失败!");
        }
    }

    public void ChoosePictureOrVideoFromNative(bool isAllowVideo, bool isAllowImage, int imageCount)
    {
        // The listener is added before the native call so the result cannot arrive before anything
        // is listening.
        AMessageProcess.AddMessageListenerStr((int)SDKType.PHOTO, OnPhotoFinish);
        // The allow flags and imageCount come from the caller; the other arguments are fixed here.
        RALBETOR.Photo(1, true, isAllowVideo, false, "", isAllowImage, imageCount, 0);
    }
    
    private void OnPhotoFinish(string param)
    {
        // The listener removes itself first, so each pick is handled once and a later pick must
        // call ChoosePictureOrVideoFromNative again.
        AMessageProcess.DelMessageListenerStr((int)SDKType.PHOTO,OnPhotoFinish);

        var model = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(param);
        Debugger.Log("OnPhotoFinish== " + param);
        // A null parse sends no event, so the post UI receives nothing for that pick.
        if (model != null)
        {
            Debugger.Log(string.Format("OnPhotoFinish=== {0}", model.mediaList));
            LE_Event_Mgr.Get().DispatchEvent("UI_SendMediaDataToSquarePost", model.mediaList);
        }
        
    }

    /// <summary>
    /// mediaList must not be null and each item needs a path; duration is applied to every video
    /// item in the batch.
    /// </summary>
    public void UploadMediaAttachment(List<MediaData> mediaList,long duration,SquarePostData squarePostData)
    {
        var bizId = squarePostData.Bizid;
        // The number of files the success callbacks must reach before the batch counts as done.
        int postCount = mediaList.Count;
        int receiveCount = 0;
        // One counter for the whole batch, shared by every file's progress callback.
        int progressCount = 0;
        // The flags are set before any upload starts, so a callback can never see the previous
        // batch's state.
        isUpload = true;
        SquarePostData = squarePostData;
        
        for (int i = 0; i < mediaList.Count; i++)
        {
            var item = mediaList[i];
            string path = item.path;
            // When present, the leading scheme prefix is removed so the uploader gets a plain
            // path.
            if (path.StartsWith("file://"))
            {
                path = path.Substring(6);
            }
            AliYunOssSquareFileUploader.AttachmentMediaData attachmentMediaData = new AliYunOssSquareFileUploader.AttachmentMediaData();
            
            // mediaType 0 is sent as fileType 1 and mediaType 1 as fileType 2; any other value
            // leaves the attachment fields at their defaults.
            switch (item.mediaType)
            {
                case 0:
                    attachmentMediaData.fileType = 1;
                    attachmentMediaData.BizId = bizId;
                    attachmentMediaData.width = item.width;
                    attachmentMediaData.high = item.height;
                    // positionNum is the item's index in mediaList, so attachments keep the order
                    // in which they were picked.
                    attachmentMediaData.positionNum = i;
                    attachmentMediaData.fileSize = Convert.ToInt64(item.fileSize);
                    break;
                
                case 1:
                    attachmentMediaData.fileType = 2;
                    attachmentMediaData.BizId = bizId;
                    attachmentMediaData.width = item.width;
                    attachmentMediaData.high = item.height;
                    attachmentMediaData.positionNum = i;
                    attachmentMediaData.duration = duration;
                    attachmentMediaData.fileSize = Convert.ToInt64(item.fileSize);
                    break;
            }

            // Any mediaType other than 1 is stored under the image folder.
            var ossPath = item.mediaType == 1 ? "attachment/video" : "attachment/image";
            
            // Each file starts its own upload in this loop without waiting, so callbacks of
            // different files can interleave.
            AliYunOssSquareFileUploader.UploadFile(path, ossPath, (progress) =>
            {
                // Progress and the shared counter are changed under LockObject because several
                // uploads report at once.
                lock (LockObject)
                {
                    switch (item.mediaType)
                    {
                        case 0:
                            // An image adds to the counter only when its progress, cast to int,
                            // equals 1; three images with two finished give 2 / 3, about 0.67.
                            if ((int)progress == 1)
                                progressCount++;
                            UploadProgress = (float)progressCount / (float)postCount;
                            break;
                        case 1:
                            // A video writes its own raw fraction, replacing whatever any image in
                            // the batch reported before.
                            UploadProgress = progress;
                            break;
                    }
                }
            }, (uploadedPath) =>
            {
                // A failed upload reports null: the batch stops and is not published.
                if (uploadedPath == null)
                {
                    // Failure clears isUpload and the progress, which the success branch later
                    // reads for any file still finishing.
                    lock (LockObject)
                    {
                        isUpload = false;
                        UploadProgress = 0;
                    }
                    return;
                }
                // This count is changed outside the lock, while the flags below are changed inside
                // it.
                receiveCount++;
                Debugger.Log("UploadMediaAttachment success postCount:" + postCount + " receiveCount:" + receiveCount);
                // Only the callback that brings the count up to postCount runs this block; for two
                // files that is the second success.
                if (receiveCount == postCount)
                {
                    lock (LockObject)
                    {
                        IsAliyunOssUploadSuccess = true;
                        // While isUpload is still true the success flag and progress stay set for
                        // other code to read.
                        if (isUpload)
                            return;
                        
                        // Reached only when isUpload was already false, for example after a
                        // failure in the same batch, and then every flag is reset.
                        IsAliyunOssUploadSuccess = false;
                        isUpload = false;
                        UploadProgress = 0;
                    }
                }
            },attachmentMediaData);
        }
    }
    #endregion
    #region 动态广场
    
    //动态置顶列表
    public async void SquareParentIdList(Action<bool,ParentIdListData> callback)
    {
        var url = Selrevio.Const.LE_API_Hall.SquareParentIdList;
        Debugger.Log("SquareParentIdList request:" + url);
        // The four list and detail getters below share one pattern: GET, parse into the simple
        // response, then parse the data field's string form into the typed model.
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquareParentIdList response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            var data = JsonConvert.DeserializeObject<ParentIdListData>(model.data.ToString());
            // The callback is invoked without a null check, so callers must always pass one.
            callback(true, data);
            return;
        }
        // A null parse and a nonzero code both end here with false and null data.
        callback(false, null);
    }

    //获取推荐
    public async void SquarePostListRecom(int follow, string pageCursor, Action<bool,SquarePostList> callback)
    {
        //推荐
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostListRecom}&follow={follow}&pageCursor={pageCursor}";
        Debugger.Log("SquarePostListRecom request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostListRecom response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            var data = JsonConvert.DeserializeObject<SquarePostList>(model.data.ToString());
            callback(true, data);
            return;
        }

        callback(false, null);
    }
    
    //获取动态列表
    public async void SquarePostList(int firstLabelId, string pageCursor, Action<bool,SquarePostList> callback)
    {
        //secondLabelId == -1 ALL
        //firstLabelId == 0  无一级标签
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostList}firstLabelId={firstLabelId}&pageCursor={pageCursor}&format=json&ignoreBizType=1&labelTabId=0&secondLabelId=-1";
        Debugger.Log("SquarePostList request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostList response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            var data = JsonConvert.DeserializeObject<SquarePostList>(model.data.ToString());
            callback(true, data);
            return;
        }

        callback(false, null);
    }

    //收藏/取消收藏
    public async void SquarePostCollect(int postId, int type, Action<bool> callback)
    {
        //1  收藏
        //2  取消收藏
        //type
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostCollect}&postId={postId}&type={type}";
        Debugger.Log("SquarePostCollect request:" + url);
        var rsp = await Selrevio.HttpRequestUtil.POSTAsync(url,string.Empty);
        Debugger.Log("SquarePostCollect response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            UIHallUtils.ShowToast(type == 1 ? "收藏成功" : "取消收藏成功");
            callback(true);
            return;
        }

        // On failure the callback runs first and then the server message is shown when a response
        // was parsed.
        callback(false);
        if(model != null) UIHallUtils.ShowToast(model.message); 
    }
    
    //动态点赞
    public async void SquarePostLike(int postId, int type, Action<bool> callback)
    {
        //1  点赞
        //2 取消点赞
        //type
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostLike}&postId={postId}&type={type}";
        Debugger.Log("SquarePostLike request:" + url);
        var rsp = await Selrevio.HttpRequestUtil.POSTAsync(url,string.Empty);
        Debugger.Log("SquarePostLike response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            // No toast on success; the caller updates the like state from the callback.
            callback(true);   
            return;
        }
        
        callback(false);  
        if(model != null) UIHallUtils.ShowToast(model.message);
    }

    //动态详情
    public async void SquarePostDetail(int postId, Action<bool,SquarePostInfo> callback)
    {
        // Unlike the list getters, a failed detail request also shows the server message.
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostDetail}&postId={postId}";
        Debugger.Log("SquarePostDetail request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostDetail response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            var data = JsonConvert.DeserializeObject<SquarePostInfo>(model.data.ToString());
            callback(true, data);   
            return;
        }
        
        callback(false, null);  
        if(model != null) UIHallUtils.ShowToast(model.message);
    }

    //动态评论
    public async void SquarePostCommentList(int postId, string pageCursor, int sortType,
        Action<bool,PostCommentList> callback)
    {
        // sortType is passed straight to the server; its values are not checked here.
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostCommentList}&postId={postId}&pageCursor={pageCursor}&sortType={sortType}";
        Debugger.Log("SquarePostCommentList request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostCommentList response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            var data = JsonConvert.DeserializeObject<PostCommentList>(model.data.ToString());
            callback(true, data);
            return;
        }
        
        callback(false, null);
        if(model != null) UIHallUtils.ShowToast(model.message);
    }
    
    //发表评论
    public async void SquareCommentSavePost(int parentPostId, string postContent,int releaseType, Action<bool, PostCommentInfo> callback)
    {
        // A fresh 32-character hex string is used as the bizId of each comment request.
        var hex32 = GenerateRandomHexString(32);
        // Only postContent is escaped; labelStr is always sent empty.
        var url = $"{Selrevio.Const.LE_API_Hall.SquareCommentSavePost}&labelStr=&parentPostId={parentPostId}&postContent={Uri.EscapeDataString(postContent ?? string.Empty)}&releaseType={releaseType}&bizId={hex32}";
        Debugger.Log("SquareCommentSavePost request:" + url);
        var rsp = await Selrevio.HttpRequestUtil.POSTAsync(url, string.Empty);
        Debugger.Log("SquareCommentSavePost response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            // This and the reply methods use ?.Invoke, so a null callback is allowed in them.
            callback?.Invoke(true,JsonConvert.DeserializeObject<PostCommentInfo>(model.data.ToString()));
            return;
        }
        
        callback?.Invoke(false, null);
        if(model != null) UIHallUtils.ShowToast(model.message);
    }

    //评论回复
    public async void SquareCommentSaveComment(int postId, int postCommentId, string commentContent,
        Action<bool,PostCommentInfo> callback)
    {
        var hex32 = GenerateRandomHexString(32);
        // Reply to a comment: postCommentId names the comment being answered.
        var url = $"{Selrevio.Const.LE_API_Hall.SquareCommentSaveComment}&bizId={hex32}&commentContent={Uri.EscapeDataString(commentContent ?? string.Empty)}&postCommentId={postCommentId}&postId={postId}";
        Debugger.Log("SquareCommentSaveComment request:" + url);
        var rsp = await Selrevio.HttpRequestUtil.POSTAsync(url, string.Empty);
        Debugger.Log("SquareCommentSaveComment response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            callback?.Invoke(true, JsonConvert.DeserializeObject<PostCommentInfo>(model.data.ToString()));
            return;
        }

        callback?.Invoke(false, null);
        if(model != null) UIHallUtils.ShowToast(model.message);
    }

    //评论回复 new
    public async void SquareCommentSaveCommentThree(int postId, int postCommentId, int parentCommentId, string commentContent,
        Action<bool,PostCommentInfo> callback)
    {
        var hex32 = GenerateRandomHexString(32);
        // Same endpoint as SquareCommentSaveComment with parentCommentId added for a deeper reply.
        var url = $"{Selrevio.Const.LE_API_Hall.SquareCommentSaveComment}&bizId={hex32}&commentContent={Uri.EscapeDataString(commentContent ?? string.Empty)}&parentCommentId={parentCommentId}&postCommentId={postCommentId}&postId={postId}";
        Debugger.Log("SquareCommentSaveCommentThree request:" + url);
        var rsp = await Selrevio.HttpRequestUtil.POSTAsync(url, string.Empty);
        Debugger.Log("SquareCommentSaveCommentThree response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            callback?.Invoke(true, JsonConvert.DeserializeObject<PostCommentInfo>(model.data.ToString()));
            return;
        }

        callback?.Invoke(false, null);
        if(model != null) UIHallUtils.ShowToast(model.message);
    }
    
    private static string GenerateRandomHexString(int length)
    {
        // A new Random is made on each call, so its seed comes from the default time-based value.
        System.Random random = new System.Random();
        StringBuilder builder = new StringBuilder(length);

        for (int i = 0; i < length; i++)
        {
            // Picks one of the 16 hex digits per position; length 32 gives 32 characters.
            int index = random.Next("0123456789ABCDEF".Length);
            builder.Append("0123456789ABCDEF"[index]);
        }

        return builder.ToString();
    }
    
    //话题TAB
    public async void SquarePostLabelTabs(int secondLabelId, Action<bool,LabelTabListData> callback = null)
    {
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostLabelTabs}&secondLabelId={secondLabelId}";
        Debugger.Log("SquarePostLabelTabs request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostLabelTabs response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            // The flag is set before the data is parsed, so CheckSquareLabelData may send its
            // event before this method's own refresh event.
            _isSquareLabelTabDataLoaded = true;
            CheckSquareLabelData();
            
            var data = JsonConvert.DeserializeObject<LabelTabListData>(model.data.ToString());
            LE_Event_Mgr.Get().DispatchEvent("UI_RefreshSquarePostLabelTabs",data);   
            callback?.Invoke(true, data);   
            return;
        }
        // On failure a reload-state event is sent with true, the opposite value to the loaded
        // event in CheckSquareLabelData.
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshSquareLabelDataReLoadState",true);
        callback?.Invoke(false, null);
    }
    
    //话题详情
    public async void SquarePostLabelDetail(int secondLabelId, Action<bool,LabelDetailData> callback = null)
    {
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostLabelDetail}&secondLabelId={secondLabelId}";
        Debugger.Log("SquarePostLabelDetail request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostLabelDetail response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            // Mirrors the tab method: mark this half loaded, then check whether both halves are
            // done.
            _isSquareLabelDetailDataLoaded = true;
            CheckSquareLabelData();
            
            var data = JsonConvert.DeserializeObject<LabelDetailData>(model.data.ToString());
            LE_Event_Mgr.Get().DispatchEvent("UI_RefreshSquareLabelDetail",data);   
            callback?.Invoke(true, data);   
            return;
        }
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshSquareLabelDataReLoadState",true);
        callback?.Invoke(false, null);  
    }

    private void CheckSquareLabelData()
    {
        // Fires only once both halves have succeeded since the last ClearSquareLabelLoadState,
        // whichever order they finished in.
        if (_isSquareLabelDetailDataLoaded && _isSquareLabelTabDataLoaded)
            LE_Event_Mgr.Get().DispatchEvent("UI_RefreshSquareLabelDataLoadState",false);   
    }

    //获取TAB动态列表
    public async void SquarePostListInLabel(int secondLabelId, int labelTabId, string pageCursor, Action<bool,SquarePostList> callback)
    {
        //secondLabelId == -1 ALL
        //firstLabelId == 0  无一级标签
        var url = $"{Selrevio.Const.LE_API_Hall.SquarePostList}firstLabelId=0&pageCursor={pageCursor}&format=json&ignoreBizType=1&labelTabId={labelTabId}&secondLabelId={secondLabelId}";
        Debugger.Log("SquarePostListInLabel request:" + url);
        var rsp = await HttpUtil.AsyncGet2(url , string.Empty);
        Debugger.Log("SquarePostListInLabel response:" + rsp);
        var model = JsonConvert.DeserializeObject<SquareSimpleResponse>(rsp);
        if (model != null && model.code == 0)
        {
            var data = JsonConvert.DeserializeObject<SquarePostList>(model.data.ToString());
            callback(true, data);
            return;
        }

        callback(false, null);
    }

    /// <summary>
    /// Must run before a label page loads again; otherwise the flags left from the last page let a
    /// single response send the loaded event.
    /// </summary>
    public void ClearSquareLabelLoadState()
    {
        _isSquareLabelDetailDataLoaded = false;
        _isSquareLabelTabDataLoaded = false;
    }
    
    #endregion

    /// <summary>
    /// Shared by the upload callbacks; being public, other code that reads the upload fields can
    /// lock on it too.
    /// </summary>
    public object LockObject = new object();
}
