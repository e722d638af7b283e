/*
 * Runs a chat room session in luxury mode. GetRoomInfo fetches the room over HTTP, stores it in
 * RoomInfo and Cid, opens a socket and joins the Agora voice channel. Message -1 (connect)
 * triggers Login, and message 0 (login reply) triggers SetChannel, which requests the initial
 * lists. Message 1 replaces the seat maps and applies remote audio settings, while messages 33 and
 * 36 are forwarded to the UI as events. Init and Dispose do nothing unless IsLuxury is true, so
 * listeners are added and removed in matching pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Game;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WolfKill
{
    public class LuxuryChatRoomMod : ModuleBase<LuxuryChatRoomMod>
    {
        /// <summary>
        /// Acts as a cache. While it is non-null, GetRoomInfo skips HTTP and only rejoins voice,
        /// and Login and SetChannel build their requests from it.
        /// </summary>
        public WK_LoginRoomInfoData RoomInfo;
        /// <summary>
        /// Keyed by seat position. Each seat-list push replaces its contents, and a push that
        /// repeats a position throws from Dictionary.Add.
        /// </summary>
        public Dictionary<int, WK_WheatResponse> m_WheatList = new Dictionary<int, WK_WheatResponse>();//大麦上麦信息
        public Dictionary<int, int> m_SeatDic = new Dictionary<int, int>();//大麦的麦序  uid
        public int Cid;
        /// <summary>
        /// Set to true whenever a seat list arrives.
        /// </summary>
        public bool isOpenChatRoom;//区分退出房间 为公屏房

        public override void Init()
        {
            // Outside luxury mode, base.Init is skipped as well, so no listener is registered.
            if (WolfKillGame.Instance.IsLuxury == false)
            {
                return;
            }
            base.Init();
            AddEvent();
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury == false)
            {
                return;
            }
            // Listeners are removed before the maps are cleared, so a later push cannot refill
            // them.
            ClearEvent();
            ClearData();
            base.Dispose();
        }

        public void ClearData()
        {
            Cid = 0;
            RoomInfo = null;
            m_SeatDic.Clear();
            m_WheatList.Clear();
        }

        public void AddEvent()
        {
            // These ids and delegates must match the ones in ClearEvent, or handlers stay attached
            // after Dispose.
            AMessageProcess.AddMessageListenerNet(-1, OnServerConnect);
            AMessageProcess.AddMessageListenerNet(0, OnLoginRecv);
            AMessageProcess.AddMessageListenerNet(1, OnWheatListRecv);
            AMessageProcess.AddMessageListenerNet(33, OnJoinChannelRecv);
            AMessageProcess.AddMessageListenerNet(36, OnReceiveMsg36);
        }

        public void ClearEvent()
        {
            AMessageProcess.DelMessageListenerNet(-1, OnServerConnect);
            AMessageProcess.DelMessageListenerNet(0, OnLoginRecv);
            AMessageProcess.DelMessageListenerNet(1, OnWheatListRecv);
            AMessageProcess.DelMessageListenerNet(33, OnJoinChannelRecv);
            AMessageProcess.DelMessageListenerNet(36, OnReceiveMsg36);
        }

        /// <summary>
        /// 处理大barry公屏消息类型
        /// </summary>
        /// <param name="response"></param>
        private void OnReceiveMsg36(NetResponse response)
        {
            // The JSON is parsed twice: first into the base type to read type, then into the
            // concrete type. Types other than 1 are ignored.
            string rawJson = response.data.ToString();
            int type = JsonConvert.DeserializeObject<WK_Msg36BaseData>(rawJson).type;
            switch (type)
            {
                case 1://聊天文字
                    WK_TextMsgResponseData msgdata = JsonConvert.DeserializeObject<WK_TextMsgResponseData>(rawJson);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_UI_CHAT_TEXT", msgdata);
                    break;
            }
        }

        private void OnJoinChannelRecv(NetResponse response)
        {
            // The response type is cast to WK_MsgTypeSetChannel, and only CHARM produces a UI
            // event.
            var type = (WK_MsgTypeSetChannel)response.type;
            switch (type)
            {
                case WK_MsgTypeSetChannel.CHARM:
                    var rank = JsonConvert.DeserializeObject<CharmResponse>(response.data.ToString());
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_UI_SET_CHARM", rank);
                    break;
                default:
                    break;
            }
        }

        private void OnWheatListRecv(NetResponse response)
        {
            isOpenChatRoom = true;
            // Both maps are emptied first, so each push is a full snapshot rather than a delta.
            m_WheatList.Clear();
            m_SeatDic.Clear();
            var datas = JsonConvert.DeserializeObject<List<WK_WheatResponse>>(response.data.ToString());
            Debugger.Log("OnWheatListRecv:" + response.data.ToString());
            for (int i = 0; i < datas.Count; i++)
            {
                m_WheatList.Add(datas[i].position, datas[i]);
                m_SeatDic.Add(datas[i].position, datas[i].uid);
                // MuteRemoteAudioByUid receives false for every seated uid except the local
                // user's, and only while the main dialog's curSelectRoomIdx is 1.
                if (datas[i].uid != Selrevio.Const.Store.userData.uid && DlgWkLuxuryRoom_Main._ins.curSelectRoomIdx == 1)
                {
                    AgoraManager.inst.MuteRemoteAudioByUid(datas[i].uid, false);
                }
            }

            // Rebuilds the map in ascending position order; for example, positions received as 3,
            // 1, 2 are stored as 1, 2, 3. m_SeatDic keeps arrival order.
            m_WheatList = m_WheatList.OrderBy(kvp => kvp.Key)
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            // Dispatched with a null payload after both maps are updated.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefrenshPlayerInfo", null);
        }

        /// <summary>
        /// Repeats the audio pass from OnWheatListRecv over the stored seats, for when no new push
        /// arrives.
        /// </summary>
        void ListenUser()
        {
            foreach (KeyValuePair<int, WK_WheatResponse> item in m_WheatList)
            {
                if (item.Value.uid != Selrevio.Const.Store.userData.uid && DlgWkLuxuryRoom_Main._ins.curSelectRoomIdx == 1)
                {
                    AgoraManager.inst.MuteRemoteAudioByUid(item.Value.uid, false);
                }
            }
        }

        private void OnServerConnect(NetResponse response)
        {
            DaDianSystem.DaDian(new { module = "WKChatRoom", name = "OnServerConnect Success" }, "wolf_game", "wolf_game", "");
            // Login does nothing if RoomInfo is still null.
            Login();
        }

        public void GetRoomInfo(int _Cid, Action requstSuccess = null)
        {
            // Cached path: the voice channel is rejoined with the stored key, but the socket is
            // not reconnected, requstSuccess is not called, and _Cid is ignored.
            if (RoomInfo != null)
            {
                AgoraManager.inst.JoinChannel(RoomInfo.Channel, Singleton<LuxuryChatRoomMod>.Inst.RoomInfo.ChannelKey, "");
                ListenUser();
                return;
            }
            if (_Cid <= 0)
            {
                Debugger.Log("_Cid  Error ===" + _Cid);
                return;
            }

            Cid = _Cid;
            // Example: a Cid of 42 gives "&channel=42&platforms=" followed by AppConst.platform.
            string param = string.Format("&channel={0}&platforms={1}", Cid, AppConst.platform);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.LUXURY_GET_ROOM_INFO, param, (string json) =>
            {
                // An empty response ends silently without calling requstSuccess, as does a nonzero
                // error below.
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }

                DaDianSystem.DaDian(new { module = "WKChatRoom", name = "GetRoomInfo Success" }, "wolf_game", "wolf_game", "");
                Debugger.Log("GetRoomInfo " + json);
                var data = JsonConvert.DeserializeObject<WK_LoginRoomInfoResponse>(json);
                if (data.error == 0)
                {
                    WK_LoginRoomInfoData rs = data.data;
                    string url = "wss://" + rs.SocketDomain + ":" + rs.SocketPort.ToString();
                    // RoomInfo is set before connecting so that the -1 handler can Login with it.
                    RoomInfo = data.data;
                    if (requstSuccess != null)
                    {
                        requstSuccess();
                    }
                    // Any existing socket is closed before the new URL is used.
                    NetManagerUtils.DisConnectSocket();
                    ConnectAndJoinChanel(url);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_UI_WELCOME_TEXT", RoomInfo.Desc);
                }
            }, null, true, false);
        }

        private void ConnectAndJoinChanel(string url)
        {
            // Login is not sent here; it follows when message -1 arrives.
            NetManagerUtils.ConnectSocket(url);
            AgoraManager.inst.JoinChannel(RoomInfo.Channel, Singleton<LuxuryChatRoomMod>.Inst.RoomInfo.ChannelKey, "");
        }

        public void Login()
        {
            if (RoomInfo != null)
            {
                WK_LoginSignRequest data = new WK_LoginSignRequest();
                data.room = 1;
                data.uid = RoomInfo.Uid;
                data.time = RoomInfo.Time;
                data.token = RoomInfo.SocketToken;
                data.ver = 1;
                // Device and session details sent along with the login credentials.
                data.data_statistics = new WK_LoginPlatform();
                data.data_statistics.platform = AppConst.platform;
                data.data_statistics.appcode = AppConst.AppVersion;
                data.data_statistics.systemcode = AppConst.DeviceVersion;
                data.data_statistics.phonemodel = AppConst.DeviceModel;
                data.data_statistics.userid = RoomInfo.Uid;
                data.data_statistics.umengcode = AppConst.umengcode;
                data.data_statistics.clientmac = AppConst.ClientMac;
                data.data_statistics.sessionid = DaDianSystem.SessionId;
                data.data_statistics.deviceid = AppConst.DeviceNum;
                NetManagerUtils.Emit("login", data);
            }
        }

        private void OnLoginRecv(NetResponse response)
        {
            DaDianSystem.DaDian(new { module = "WKChatRoom", name = "OnLoginRecv Success" }, "wolf_game", "wolf_game", "");
            SetChannel();
        }

        public bool IsSmallRoom()
        {
            if (RoomInfo == null)
            {
                return false;
            }
            else
            {
                // A Typeid of 5 selects the shorter command list in SetChannel.
                return RoomInfo.Typeid == 5;
            }
        }

        /// <summary>
        /// 拍卖房
        /// </summary>
        /// <returns></returns>
        public bool IsAuctionRoom()
        {
            if (RoomInfo == null)
            {
                return false;
            }
            else
            {
                // A Typeid of 28 makes SetChannel also emit queuelist.
                return RoomInfo.Typeid == 28;
            }
        }


        public void SetChannel()
        {
            // Default request for four lists; small rooms request only wheatlist and setchannel.
            string[] CMDList = { "wheatlist", "publishList", "fleetScoreList", "setchannel" };
            if (IsSmallRoom())
            {
                CMDList = new string[] { "wheatlist", "setchannel" };
            }

            // channel comes from the Cid passed to GetRoomInfo, while uid and typeid come from the
            // server's RoomInfo.
            NetManagerUtils.Emit("initlist", new
            {
                channel = Cid,
                uid = RoomInfo.Uid,
                typeid = RoomInfo.Typeid,
                cmds = CMDList
            });


            if (IsAuctionRoom())
            {
                // Uses RoomInfo.Cid from the server response, not the Cid field.
                NetManagerUtils.Emit("queuelist", new
                {
                    roomType = RoomInfo.Typeid,
                    cid = RoomInfo.Cid
                });
            }
        }
    }
}
