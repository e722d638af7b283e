/*
 * Hosts the luxury room screen. On show it dispatches a splash event, subscribes to game-connect
 * and picture-wall-height events, and opens the info, banner and picture-wall sub-dialogs into
 * child roots. A toggle switches the shared room area between a chat room and the game: choosing
 * chat tears down voice and the game socket, and choosing the game reconnects them. The close
 * button leaves the voice channel. It then either stops the game or disconnects and clears several
 * modules, depending on how the room was entered.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkLuxuryRoom_Main : DlgBase
    {
        private const string UIName = "DlgWkLuxuryRoom_Main";

        public static readonly DlgWkLuxuryRoom_Main _ins = new DlgWkLuxuryRoom_Main();

        /// <summary>
        /// Taken from relatedChildPanelRoots in fixed prefab order: 0 info, 1 room, 2 pictures, 3
        /// banner. The room root hosts either the game or the chat dialog.
        /// </summary>
        private Transform rootInfoTrans;
        private Transform rootRoomTrans;
        private Transform rootBannerTrans;
        private Transform rootPicTrans;

        private ScrollRect scrollRect;

        /// <summary>
        /// Placeholder shown in place of the chat room when the version check blocks chat.
        /// </summary>
        private GameObject Nochat;

        /// <summary>
        /// Index 1 means chat and any other value means the game; it is -1 after OnShow and 0 after
        /// Clear.
        /// </summary>
        public int curSelectRoomIdx = default;

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            var panelRoot = m_Dlg.relatedChildPanelRoots;
            rootInfoTrans = panelRoot[0].transform;
            rootRoomTrans = panelRoot[1].transform;
            rootPicTrans = panelRoot[2].transform;
            rootBannerTrans = panelRoot[3].transform;

            var objs = m_Dlg.relatedGameObject;
            scrollRect = objs[0].GetComponent<ScrollRect>();
            Nochat = objs[1];
        }

        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(22, 1000, OnClickToggleRoom);
        }
        public override void OnShow()
        {
            base.OnShow();
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            InitEventListener();
            // -1 matches no toggle index, so the first toggle event always runs even when it
            // reports 0.
            curSelectRoomIdx = -1;
            OpenSubView();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("Wolf_OnRecvConnect", OpenWolfGame);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPicWallHeightList", RefreshPicWallHeightList);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("Wolf_OnRecvConnect", OpenWolfGame);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPicWallHeightList", RefreshPicWallHeightList);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            curSelectRoomIdx = 0;
            base.Clear();
        }

        private void OpenSubView()
        {
            DlgWkLuxuryRoom_Info._ins.Open(null, rootInfoTrans);
            // The banner receives the scroll rect as its open parameter.
            DlgWkLuxuryRoom_Banner._ins.Open(null, rootBannerTrans, scrollRect);
            DlgWkLuxuryRoom_PicWall._ins.Open(null, rootPicTrans);
        }

        private void OpenWolfGame(object b = null)
        {
            // Skips reopening when the game dialog is already open, so repeated connect events do
            // not open it twice.
            if (DlgWkLuxuryGaming._ins.m_OnOpen)
                return;
            DlgWkLuxuryGaming._ins.Open(null, rootRoomTrans);
        }

        private void RefreshPicWallHeightList(object b)
        {
            // The content height is the payload plus 50, e.g. 900 gives 950, and the width is
            // fixed at 1080; the payload must fit a 16-bit integer.
            int heightStep = Convert.ToInt16(b) + 50;
            rootPicTrans.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, heightStep);
            // Forces the scroll content under Viewport/Content to lay out again at once, so the
            // new height applies without waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRect.transform.Find("Viewport/Content").GetComponent<RectTransform>());
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            GameState.EnterState(EWKStates.NONE);

            AgoraManager.inst.StopAllEffects();
            AgoraManager.inst.StopMusic();
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
            AgoraManager.inst.LeaveChannel();

            // When the room was entered this way, StopGame handles teardown; otherwise the sockets
            // and module data are cleared by hand.
            if (WolfKillGame.Instance.IsLuxuryEnterRoom)
                WolfKillGame.Instance.StopGame();
            else
            {
                NetMod.Inst.DisConnectServer();
                NetManagerUtils.DisConnectSocket();

                LuxuryChatRoomMod.Inst.ClearData();
                ReConnectMod.Inst.Clear();
                LuxuryGameMod.Inst.ClearData();
                LuxuryGameMod.Inst.OpenLuxuryRank(0, 0);
                WebSocketManager.Inst.mState = WebGameSate.Ready;
            }

            Close();
        }

        private void OnClickToggleRoom(int conId, object obj)
        {
            var toggleSelectIdx = Convert.ToInt32(obj);
            // Reselecting the current toggle is ignored, so the teardown and connect steps run
            // only on a real change.
            if (toggleSelectIdx == curSelectRoomIdx)
                return;
            curSelectRoomIdx = toggleSelectIdx;

            if (curSelectRoomIdx == 1)
            {
                // Voice, heartbeat and the game socket are torn down before the chat checks, so
                // the game is closed even when chat then fails to open.
                WolfKillAgoraMod.Inst.ClearEvent();
                AgoraManager.inst.StopAllEffects();
                AgoraManager.inst.StopMusic();
                AgoraManager.inst.MuteAllRemoteAudioStreams(true);
                WebSocketManager.Inst.mState = WebGameSate.Ready;
                NetMod.Inst.StopHeartBeat();
                WebSocketManager.Inst.Dispose();
                DlgWkLuxuryGaming._ins.Close();
                // Old app builds under this flag get the placeholder instead of a chat room.
                if (AppConst.IsImport && CommonUtils.GetAppVersion() < 522)
                {
                    Nochat.SetActive(true);
                    return;
                }
                // A chat id of 0 means no chat room exists, so only a toast is shown.
                if (LuxuryChatRoomMod.Inst.Cid == 0)
                {
                    CommonUIUtils.ShowToast("暂无聊天室");
                    return;
                }

                DlgWkLuxuryChatRoom._ins.Open(null, rootRoomTrans);
                LuxuryChatRoomMod.Inst.GetRoomInfo(LuxuryChatRoomMod.Inst.Cid, null);
            }
            else
            {
                // Going back to the game re-adds voice events, hides the placeholder, reconnects
                // with heartbeat, and swaps the chat dialog for the game dialog.
                WolfKillAgoraMod.Inst.AddEvent();
                Nochat.SetActive(false);

                NetMod.Inst.ConnectGame();
                NetMod.Inst.StartHeartBeat();
                DlgWkLuxuryChatRoom._ins.Close();
                DlgWkLuxuryGaming._ins.Open(null, rootRoomTrans);
            }
        }
    }

    /// <summary>
    /// Plain data holder with two public int fields and no logic.
    /// </summary>
    public class DlgWkLuxuryRoom_Rank_Param
    {
        public int openToggle;
        public int fromType;
    }
}
