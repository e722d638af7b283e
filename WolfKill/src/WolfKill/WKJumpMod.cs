using DG.Tweening;
using Google.Protobuf;
using LitJson;
using SimpleJSON;
using IxsaRa;
using Sirenix.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.Networking;

namespace WolfKill
{
    public class WKJumpMod: ModuleBase<WKJumpMod>
    {

        public static void JumpToByUrl(string url)
        {
            if (url.Contains("http://") || url.Contains("https://"))
            {
                RALBETOR.OpenWebView(url, "", 1);
            }
            else if (url.Contains("openview://"))
            {
                string str = url.Replace("openview://", "");
                string[] data = str.Split(',');
                WKJumpType dlgType = (WKJumpType)Convert.ToInt16(data[0]);
                // The remaining fields pass on as strings, so each target converts them itself.
                List<string> param = new List<string>(data);
                // A URL carrying only a type leaves an empty, not null, array, so the cases that
                // need a parameter skip their work.
                param.RemoveAt(0);
                Jump(dlgType, param.ToArray());
            }
        }

        /// <summary>
        /// obj may be null. SaishiMain and DuanweiRewardShow do nothing without a parameter, and
        /// Passport falls back to the default openFrom.
        /// </summary>
        public static void Jump(WKJumpType jumpType, object[] obj = null)
        {
            switch (jumpType)
            {
                case WKJumpType.None:
                    break;
                case WKJumpType.Ranking:
                    // Room ID and both red-dot types are read at the moment of the jump and passed
                    // as the dialog's third argument.
                    object[] objValue = new object[] {
                        Singleton<RoomMod>.Inst.RoomID,
                        Singleton<DeluxeRoomMod>.Inst.BaseInfo.upStarRedDotType,
                        Singleton<DeluxeRoomMod>.Inst.BaseInfo.powerRankDotType
                    };
                    DlgWKDeluxeRankMain._ins.Open(null, null, objValue);
                    break;
                case WKJumpType.SaijiMain:
                    DlgWkLuxurySaiji_Main._ins.Open(null, null, null);
                    break;
                case WKJumpType.SaishiMain:
                    if( obj.IsNullOrEmpty() == false)
                    {
                        // LeaveRoom runs before RoomID is overwritten, so the leave message
                        // carries the old room. The event room is entered only after the current
                        // luxury room is stopped.
                        Singleton<RoomMod>.Inst.GetWKCanJoinRoom(Singleton<RoomMod>.Inst.RoomID, 1, () =>
                        {
                            //发送离开消息
                            Singleton<WKJumpMod>.Inst.LeaveRoom();

                            // From a URL the parameter is a string, so "1234" converts to 1234; a
                            // non-numeric value throws inside the callback.
                            int saishi_roomId = Convert.ToInt32(obj[0]);
                            Debugger.LogError("=============赛事房间ID=============="+ saishi_roomId.ToString());
                            Singleton<LuxuryGameMod>.Inst.StopLuxuryRoom();
                            Singleton<RoomMod>.Inst.RoomID = saishi_roomId;
                            Singleton<SaishiMod>.Inst.EnterSaiShi(saishi_roomId, 1);
                           
                        }, (type) =>
                        {
                            // The failure callback ignores its type argument and shows the same
                            // toast for every refusal.
                            CommonUIUtils.ShowToast(("当前处于游戏中，无法进入赛事"));
                        });
                    }
                    
                    break;
                case WKJumpType.SaijiPrivilege:
                    // Opens the same season dialog as SaijiMain, but with the parameters {2, 0}
                    // instead of none.
                    DlgWkLuxurySaiji_Main._ins.Open(null, null, new object[] { 2, 0 });
                    break;
                case WKJumpType.SaijiSeasonPass:
                    Singleton<SeasonPassMod>.Inst.GetSeasonPassHomeData();
                    break;
                case WKJumpType.SaijiPersonRanking:
                    WkSaijiPersonRanking._ins.Open(null, null, null);
                    break;
                case WKJumpType.LuxuryRoom:
                    Singleton<RoomMod>.Inst.GetWKCanJoin("", 0, 0, 1, null, false, 90001);
                    break;
                case WKJumpType.BattleRecord:
                    Singleton<WkRecordMod>.Inst.SendCsBattleRecordInfoRequest(true);
                    break;
                case WKJumpType.DuanweiRewardShow:
                    if (obj.IsNullOrEmpty() == false)
                    {
                        // obj[0] must be a RatingInfo; anything else arrives as null.
                        Singleton<WkDuanweiMod>.Inst.GetDuanweiRewardShow(obj[0] as RatingInfo);
                    }
                    break;
                case WKJumpType.Passport:
                    if (obj.IsNullOrEmpty() == false)
                    {
                        // The first parameter becomes openFrom and must convert to Int16.
                        Singleton<WKPassportMod>.Inst.GetPassportBanner(true, Convert.ToInt16(obj[0]));
                    }
                    else
                    {
                        // openFrom defaults to 0 here, and needOpen true shows loading and opens
                        // the main passport view on a successful reply.
                        Singleton<WKPassportMod>.Inst.GetPassportBanner(true);
                    }
                    break;


            }
        }

        /// <summary>
        /// Sends the leave request for the current RoomID with game type 1.
        /// </summary>
        public void LeaveRoom()
        {
            CSTWLeave pro_cstw_leave = new CSTWLeave();
            pro_cstw_leave.RoomId = Singleton<RoomMod>.Inst.RoomID;
            pro_cstw_leave.GameType = 1;
            // The message is serialized with protobuf ToByteArray and sent under message id 5915;
            // no reply is handled here.
            Singleton<WebSocketManager>.Inst.Send(5915, pro_cstw_leave.ToByteArray(), -100);
        }
    }
}
