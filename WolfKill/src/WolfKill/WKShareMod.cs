/*
 * Handles game sharing: it stores the server's share info message, requests share lists and
 * rewards over HTTP, launches QQ or WX shares, and captures a UI region into a texture or PNG.
 * Init and Dispose pair up the same three listeners: one for the server message and two for SDK
 * callbacks keyed by numeric ids. HTTP results and SDK callbacks become LE_Event_Mgr events named
 * ShareCJ_*. When an HTTP response code is nonzero, a toast with the server's message is shown
 * instead. CaptureRegion is a coroutine, so it must be started by a MonoBehaviour; it reads pixels
 * after the frame has rendered and passes the texture and an optional file path to its callback.
 */
using Common;
using LitJson;
using IxsaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;
using WolfKill;
using System.IO;
using Newtonsoft.Json;

namespace WolfKill
{
    public class ShareParam
    {
        public eShareType shareType;
        public object shareInfo;
        public Texture2D texture;
        public string sharePngPath;
    }

    public class WKShareMod : ModuleBase<WKShareMod>
    {
        /// <summary>
        /// Latest share info from the server. It is set to null when the message under this id is
        /// not an SCGameShareInfo.
        /// </summary>
        public SCGameShareInfo gameShareMsg;

        /// <summary>
        /// Updated on each ShareTencentChannel call, before the SDK share is launched.
        /// </summary>
        public eShareChannel lastShareChannel;

        public override void Init()
        {
            base.Init();
            MsgHandler.RegisterListener(MsgId.ScgameShareInfo, OnSCGameShareList);
            AMessageProcess.AddMessageListenerStr(7, OnShareTencentFinish);
            AMessageProcess.AddMessageListenerStr(58, OnShareImgFinish);
        }

        /// <summary>
        /// SDK callback carrying JSON. Only code 0 with subType 11 counts as a successful image
        /// send, and its tag is forwarded with the event.
        /// </summary>
        private void OnShareImgFinish(string param)
        {
            CommonSDKBackData backData = JsonConvert.DeserializeObject<CommonSDKBackData>(param);
            if(backData.code == 0 && backData.subType == 11)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShareCJ_SendImageSuccess", backData.tag);
            }
        }

        /// <summary>
        /// Any result with code 0 counts as success; the event carries no payload.
        /// </summary>
        private void OnShareTencentFinish(string param)
        {
            CommonSDKBackData backData = JsonConvert.DeserializeObject<CommonSDKBackData>(param);
            if(backData.code == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShareCJ_SendTencentSuccess", null);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            MsgHandler.UnRegisterListener(MsgId.ScgameShareInfo, OnSCGameShareList);
            AMessageProcess.DelMessageListenerStr(7, OnShareTencentFinish);
            AMessageProcess.DelMessageListenerStr(58, OnShareImgFinish);
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnSCGameShareList(object obj)
        {
            var msg = obj as SCGameShareInfo;
            if(msg == null)
            {
                gameShareMsg = null;
                return;
            }
            this.gameShareMsg = msg;
        }

        //------------------------------------获取分享----------------------------
        public void GetShareFriendList()
        {
            string url = string.Format(LE_API_WolfKill.GetShareFriendList);
            // The response callback runs later. A nonzero code shows the server's message as a
            // toast instead of dispatching an event.
            HttpRequestUtil.AsyncGet(url, "", (json) => {
                var result = JsonConvert.DeserializeObject<ShareRootResponse>(json);
                if(result.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShareCJ_RefreshFriendList", result.data);
                }
                else
                {
                    CommonUIUtils.ShowToast(result.message);
                }
            });
        }

        // 获取分享奖励
        public void GetShareReward(eShareChannel channel, eShareType shareType, int id = 0)
        {
            // Builds a query string such as "&shareChannel=2&shareType=3&id=0". The enums are sent
            // as their integer values, and id defaults to 0.
            string data = string.Format("&shareChannel={0}&shareType={1}&id={2}", (int)channel, (int)shareType,id);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetShareSuccessReward, data, (json) => {
                var result = JsonConvert.DeserializeObject<WKCommonRewardResponse>(json);
                if(result.code == 0)
                {
                    var param = new WKCommonRewardParam()
                    {
                        title = WkStrHelper.GetSafeStr(10190268),
                        rewardList = result.data
                    };
                    // On success, the rewards are shown in the common reward dialog, titled with
                    // string 10190268.
                    DlgWkCommonReward._ins.Open(default, default, param);
                }
                else
                {
                    CommonUIUtils.ShowToast(result.message);
                }
            });
        }

        //------------------------------------获取分享----------------------------
        public void GetShareLuxuryList()
        {
            string url = string.Format(LE_API_WolfKill.SharePermanentRoomList);
            HttpRequestUtil.AsyncGet(url, "", (json) => {
                var result = JsonConvert.DeserializeObject<ShareLuxuryResponse>(json);
                if (result.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShareCJ_RefreshLuxuryList", result.data);
                }
                else
                {
                    CommonUIUtils.ShowToast(result.message);
                }
            });
        }

        //--------------------------------------Channel----------------------------
        public void ShareTencentChannel(eShareType shareType, eShareChannel channel, string sharePngPath)
        {
            // The analytics event is sent before the share is launched.
            ShareDadian(shareType, channel);
            lastShareChannel = channel;
            // QQ goes to ShareWithQQ; every other channel value falls through to ShareWithWX. Only
            // the image path is passed.
            if (channel == eShareChannel.QQ)
            {
                RALBETOR.ShareWithQQ(null, null, null, sharePngPath);
            }
            else
            {
                RALBETOR.ShareWithWX(null, null, null, sharePngPath);
            }
        }

        public bool IsCanShare()
        {
            // Packages with a version below 529 get an upgrade toast and cannot share.
            if (AppConst.ms_PackVer < 529)
            {
                CommonUIUtils.ShowToast("请升级版本");
                return false;
            }
            return true;
        }

        public void ShareDadian(eShareType shareType, eShareChannel channel)
        {
            string shareTypeString;
            // Share types missing from kSharePosDic send no analytics event. A channel missing
            // from kShareChannelDic leaves channelStr null, because TryGetValue overwrites the out
            // value with its default.
            if (ConfigClient.kSharePosDic.TryGetValue(shareType, out shareTypeString))
            {
                string channelStr = "";
                ConfigClient.kShareChannelDic.TryGetValue(channel, out channelStr);
                // 打点 (阶段: 分享 渠道: 分享渠道 出入口 位置)
                DaDianSystem.DaDian(new ShareEvent<string, string, string, string>("share", channelStr, "out", shareTypeString), "wolfkill_played_share", "wolfkill_played_share", "");
            }
        }

        //----在协程中截取管理类相应区域内屏幕
        public IEnumerator CaptureRegion(GameObject shareObj, Action<Texture2D,string> callBack, bool savePng = false)
        {
            //等到所有Camera 和GUI 被渲染后
            yield return new WaitForEndOfFrame();
            Transform trans = shareObj.transform;

            Camera cam = UIRoot.instance.GetUICamera();

            RectTransform recTran = shareObj.GetComponent<RectTransform>();
            Vector3[] v = new Vector3[4];
            recTran.GetWorldCorners(v);
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so v[0] and
            // v[2] are opposite corners. Projecting them through the UI camera gives the screen
            // rectangle.
            Vector2 vMin = RectTransformUtility.WorldToScreenPoint(cam, v[0]);
            Vector2 vMax = RectTransformUtility.WorldToScreenPoint(cam, v[2]);
            //截取屏幕的大小 可自定义
            Rect rect = new Rect(vMin.x, vMin.y, vMax.x- vMin.x, vMax.y - vMin.y);
            // Width and height are truncated to whole pixels, so a 300.7 by 200.4 rect gives a 300
            // by 200 texture.
            Texture2D t = new Texture2D((int)rect.width, (int)rect.height,TextureFormat.ARGB32, false);
            //截取屏幕内容
            t.ReadPixels(rect, 0, 0);
            // Apply uploads the pixels just read so the texture can be displayed.
            t.Apply();
            if (savePng)
            {
                DateTime shareDate = WKDateTimeConvert.FromTimetag(WKDateTimeConvert.ToTimetag(DateTime.Now), true);
                // The file name carries the time to the second, so two captures within one second
                // write the same file and the later one replaces the earlier.
                string timeStamp = shareDate.ToString("yyyyMMddHHmmss");

                //保存成Png
                string screenshotName = "screenshot_" + timeStamp;
                // The path handed to the callback is built the same way as in SaveTextureToPath,
                // so it points at the file just written.
                SaveTextureToPath(t, Application.persistentDataPath + "/Screenshots", screenshotName);

                // build file path
                string filePath = Path.Combine(Application.persistentDataPath + "/Screenshots", screenshotName + ".png");
                //输入回调
                callBack?.Invoke(t,filePath);
            }
            else
            {
                // Without savePng the callback gets an empty path and nothing is written to disk.
                callBack?.Invoke(t, string.Empty);
            }
        }

        // 保存截图到路径
        void SaveTextureToPath(Texture2D texture, string folderPath, string fileName)
        {
            // check folder exists
            if (!Directory.Exists(folderPath))
            {
                // Creating the folder first lets WriteAllBytes succeed on first use; WriteAllBytes
                // replaces any existing file with the same name.
                Directory.CreateDirectory(folderPath);
            }

            // build file path
            string filePath = Path.Combine(folderPath, fileName + ".png");

            // Encode texture to matched format (PNG)
            byte[] bytes = texture.EncodeToPNG();

            // save to disk
            File.WriteAllBytes(filePath, bytes);

            Debugger.LogError("======屏幕截图已保存至：" + filePath + "=========");
        }
    }
}
