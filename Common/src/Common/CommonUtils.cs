/*
 * Static helpers: they choose avatar prefab names from config by sex, play sound effects through
 * AgoraManager, turn the app version string into an integer, pass socket requests on as message
 * events, and format seconds as clock text. For an http effect, the first play streams from the
 * URL while the shared w3 client downloads a copy into persistent storage, and later plays use
 * that saved file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Cinemachine;
using Common.Config;

namespace Common
{
    public class CommonUtils
    {

        /// <summary>
        /// One client shared by all calls, and PlayAgoraEffect sets its DownLoadFileCompleted
        /// callback again on each uncached request.
        /// </summary>
        public static MWebClient w3 = new MWebClient();

        /// <summary>
        /// Only sex == 1 selects the first entry; every other value, including 0, selects the
        /// second.
        /// </summary>
        public static string GetAvatarBody(int sex)
        {
            if (sex == 1)
            {
                return ConfAvatarParts.Get(100000000).prefab_name;
            }
            else
            {
                return ConfAvatarParts.Get(200000000).prefab_name;
            }
        }

        public static string GetAvatarFace(int sex)
        {
            if (sex == 1)
            {
                return ConfAvatarParts.Get(100000001).prefab_name;
            }
            else
            {
                return ConfAvatarParts.Get(200000001).prefab_name;
            }
        }

        public static void PlayAgoraEffect(string url, int loopCount = 0, bool isStop = false)
        {
            if (string.IsNullOrEmpty(url)) return;
            // Strings that do not start with "http" go straight to AgoraManager.PlayEffect as
            // effect identifiers, with no caching.
            if (!url.StartsWith("http"))
            {
                AgoraManager.inst.PlayEffect(url);
                return;
            }

            string appPath = Application.persistentDataPath + "/Audio/";
            if (!Directory.Exists(appPath))
            {
                Directory.CreateDirectory(appPath);
                Debugger.LogError("目录不存在，创建目录:" + appPath);
            }

            // The cached file's name comes only from the URL's string hash, so the same URL maps
            // to the same savePath.
            string fileName = url.GetHashCode() + ".mp3";

            string savePath = appPath + fileName;

            // When there is no cached copy, the URL is streamed at once (empty file argument) and
            // the download runs alongside it.
            if (!File.Exists(savePath))
            {
                AgoraManager.inst.PlayEffectByHttp(url, "", loopCount, isStop);
                
                w3.DownLoadFileCompleted = (path, i, arg3) =>
                {
                    // The callback's path is joined to appPath, and a file found there gets ".mp3"
                    // appended to its name.
                    var newfilePath = appPath + path;
                    if (File.Exists(newfilePath))
                    {
                        File.Move(newfilePath, newfilePath + ".mp3");
                    }
                };
                w3.DownLoadFileAsync(url, "", appPath, 0);
                return;
            }

            AgoraManager.inst.PlayEffectByHttp(savePath, savePath, loopCount, isStop);
        }

        public static int GetAppVersion()
        {
            int ver = 509;
            try
            {
                // Dots are removed before parsing, so "1.2.3" becomes 123; if parsing fails, the
                // error is logged and 509 is returned.
                ver = (Convert.ToInt32(Regex.Replace(AppConst.AppVersion, @"\.", "")));
            }
            catch (Exception ex)
            {
                Debugger.LogError(ex.ToString());
            }

            return ver;
        }

        public static void ConnectSocket(string url)
        {
            AMessageEvent.DoMessageStr(-700001, url);
        }

        public static void DisConnectSocket()
        {
            AMessageEvent.DoMessageStr(-700002, "");
        }

        public static void Emit(string type, object data)
        {
            NetManagerUtils.Emit(type, data);
        }

        /// <summary>
        /// Output is MM:SS under one hour (75 gives "01:15"), otherwise HH:MM:SS (3725 gives
        /// "01:02:05"); Hours is only the hour component, so 90000 seconds gives "01:00:00".
        /// </summary>
        public static string SecondsToClock(float seconds)
        {
            var time = TimeSpan.FromSeconds(seconds);
            if (time.TotalHours < 1f)
            {
                return $"{time.Minutes:00}:{time.Seconds:00}";
            }

            return $"{time.Hours:00}:{time.Minutes:00}:{time.Seconds:00}";
        }
    }

}
