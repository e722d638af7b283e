using System;
using Google.Protobuf;
using IxsaRa;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// What the pages share: money icons and names, countdown texts, the once-a-day red dots, and the
    /// picture tips the server pops up (SCGamePopUp), opened in DlgWkPictureTips and confirmed when
    /// closed.
    /// </summary>
    public class WkCommonMod : ModuleBase<WkCommonMod>
    {
        public override void Init()
        {
            base.Init();
            MsgHandler.RegisterListener(MsgId.ScgamePopUp, OnGamePopUp);
        }

        public override void Dispose()
        {
            MsgHandler.UnRegisterListener(MsgId.ScgamePopUp, OnGamePopUp);
            base.Dispose();
        }

        private void OnGamePopUp(object obj)
        {
            if (obj is SCGamePopUp popUp && popUp.Contents.Count > 0)
            {
                DlgWkPictureTips._ins.Open(null, null, popUp);
            }
        }

        /// <summary>Asks for the picture tips popId of this room; the reply's data is the pop-up to show.</summary>
        public void GetPictureTips(int popId)
        {
            string url = string.Format(LE_API_WolfKill.GetCommonPictureTips, popId, Singleton<RoomMod>.Inst.RoomID);
            Selrevio.HttpRequestUtil.AsyncGet(url, "", (json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                JObject reply = JObject.Parse(json);
                if ((int?)reply["code"] != 0 || !(reply["data"] is JObject data)) return;
                OnGamePopUp(JsonParser.Default.Parse<SCGamePopUp>(data.ToString()));
            });
        }

        /// <summary>Tells the server the player has seen the picture tips popId.</summary>
        public void SetPictureTipsRecord(int popId)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ConfirmPictureTips, popId), "", (json) => { });
        }

        /// <summary>A countdown in seconds as hours, minutes and seconds ("01:02:05").</summary>
        public string GetTimeCountDown(long seconds)
        {
            return CommonUIUtils.GetFormatTime(seconds);
        }

        /// <summary>A countdown in minutes as days, hours and minutes.</summary>
        public static string GetTimeCountDownMin(long minutes)
        {
            if (minutes <= 0) return "0分";
            long days = minutes / (24 * 60);
            long hours = minutes % (24 * 60) / 60;
            long mins = minutes % 60;
            if (days > 0) return $"{days}天{hours}小时{mins}分";
            if (hours > 0) return $"{hours}小时{mins}分";
            return $"{mins}分";
        }

        /// <summary>The icon of a money type as the web API numbers it (1 diamonds, 2 and 3 coins).</summary>
        public static string GetMoneyIconName(int moneyType)
        {
            return FollowRoomMod.GetMoneyIconName(moneyType);
        }

        public static string GetMoneyIconNameByType(eCostType costType)
        {
            return GetMoneyIconName((int)costType);
        }

        public static string GetMoneyNameByType(eCostType costType)
        {
            return costType == eCostType.Diamond ? "钻石" : "金币";
        }

        /// <summary>Whether the red dot of key still shows today: it does until RecordEverydayRed on the same day.</summary>
        public static bool IsEverydayRed(string key)
        {
            return PlayerPrefs.GetString(EverydayKey(key), "") != DateTime.Now.ToString("yyyyMMdd");
        }

        public static void RecordEverydayRed(string key, Action onRecorded)
        {
            if (!IsEverydayRed(key)) return;
            PlayerPrefs.SetString(EverydayKey(key), DateTime.Now.ToString("yyyyMMdd"));
            onRecorded?.Invoke();
        }

        private static string EverydayKey(string key)
        {
            return "WkEverydayRed_" + key + "_" + Selrevio.Const.Store.userData.uid;
        }
    }
}
