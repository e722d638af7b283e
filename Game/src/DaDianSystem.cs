 /*
  * Queues event records and sends them to AppConst.msDaDianUrl in batches from a background
  * thread. DaDian builds one anonymous record from device and app fields plus the caller's
  * arguments, then appends it to the shared list under lock0. The first call also starts the
  * sender thread. OnRun loops forever: it drains the list into a local batch, serializes it to
  * JSON, posts it URL-encoded as form field p, logs the reply or the error, and pauses briefly.
  */
 using UnityEngine;
using Newtonsoft.Json;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net;
using Selrevio;
using Selrevio.Const;
/// <summary>
/// 打点数据
/// </summary>
public class DaDianSystem 
{
    /// <summary>
    /// Created by the first DaDian call; once set, later calls skip creating another sender thread.
    /// </summary>
    public static Thread msThread = null;
    /// <summary>
    /// Pending records written by DaDian and drained by OnRun; both touch it only inside lock0.
    /// </summary>
    static List<System.Object> msInfoLst = new List<System.Object>();
    static object lock0 = new object();
    public static async void OnRun()
    {
        while(true)
        {
            // Records are removed from the shared list while the lock is held, so the slow POST
            // below runs outside the lock and DaDian callers never wait on the network.
            List<System.Object> caches = new List<System.Object>();
            lock (lock0)
            {
                while (msInfoLst.Count > 0)
                {
                    var val = msInfoLst[0];
                    caches.Add(val);
                    msInfoLst.RemoveAt(0);
                }
            }
            //处理数据
            if (caches.Count > 0)
            {
                string data = JsonConvert.SerializeObject(caches);
                // The whole JSON array becomes one form field, e.g. [{...}] is sent as
                // p=%5B%7B...%7D%5D.
                string postData = WebUtility.UrlEncode(data);
                postData = "p=" + postData;
                
                // On failure the batch is only logged; it is not put back in the queue.
                try
                {
                    string ret = await HttpRequestUtil.POSTAsync(AppConst.msDaDianUrl, postData);
                    Debugger.Log("DaDianSystem ret = " + ret + ", url = " + AppConst.msDaDianUrl + ", data = " + data);
                }
                catch (System.Exception e)
                {
                    Debugger.LogError("DaDianSystem err = " + e.Message);
                }
            }
            Thread.Sleep(1);
        }
    }

    private static string sessionId;
    public static string SessionId
    {
        get
        {
            // Generated on first read and reused for every record after that.
            if (string.IsNullOrEmpty(sessionId))
            {
                sessionId = Utils.GenerateSessionId();
            }
            return sessionId;
        }
    }
    /// <summary>
    /// These page names force platform to 0; any other page name keeps AppConst.platform.
    /// </summary>
    private static Dictionary<string, int> constPlatform = new Dictionary<string, int>()
    {
        { "selrevio_error", 0},
        { "wolf_game", 0},
        { "wolf_error", 0},
    };
    public static void DaDian(System.Object Info = null, string PageName = "", string ParentPageName = "", string LastChannelName = "")
    {
        int platform = AppConst.platform;
        if (!string.IsNullOrEmpty(PageName))
        {
            if(constPlatform.ContainsKey(PageName))
            {
                platform = constPlatform[PageName];
            }
        }
        var msInfo = new
        {
            platform = platform,
            mac = AppConst.ClientMac,
            deviceid = AppConst.umengcode,
            version = AppConst.ms_PackVer.ToString(),
            device = AppConst.DeviceModel,
            deviceNum = AppConst.DeviceNum,
            deviceType = AppConst.DeviceType,
            systemVersion = AppConst.DeviceVersion,
            info = Info,
            devModel = AppConst.devModel != 0,
            lastSource = LastChannelName,
            time = Utils.GetTime(),
            pageName = PageName,
            parentPageName = ParentPageName,
            sessionId = SessionId,
            uid = string.IsNullOrEmpty(Store.userData.uid.ToString()) ? 12345678 : Store.userData.uid,
            IPAddress = NetworkManager.instance.IPAddress
        };
        if(msThread == null)
        {
            msThread = new Thread(OnRun);
            msThread.Start();
        }
        lock(lock0)
        {
            // The record is only queued here; OnRun sends it later.
            msInfoLst.Add(msInfo);
        }
    }
}
