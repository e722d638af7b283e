/*
 * Reacts to the server's version-update message by comparing the last dot-separated part of its
 * version with the one saved under the PlayerPrefs key "wkversion". A difference, or nothing
 * saved, sets isNeedUpdateVersion. Outside the GAME state a one-button dialog is then shown, and
 * its button quits through RoomMod. The "NeedUpdateVersion" event shows the same dialog later if
 * the flag is still set.
 */
using System;
using IxsaRa;
using UnityEngine;
namespace WolfKill
{
    public class ServerVersionUpdateCheckMod : IxsaRa.ModuleBase<ServerVersionUpdateCheckMod>
    {
        /// <summary>
        /// 是否需要强制更新版本，保存强制更新版本的状态
        /// </summary>
        public bool isNeedUpdateVersion = false;
        public string noticeInfoStr = "";
        private GmTimer mTimer;

        public override void Init()
        {
            Start();
            MsgHandler.RegisterListener(MsgId.ScwwclientVersionUpdate, OnSCNeedUpdateVersion);
            LE_Event_Mgr.Get().AddEvent("NeedUpdateVersion", NeedUpdateVersion);

            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
            }
        }

        public override void Dispose()
        {
            MsgHandler.UnRegisterListener(MsgId.ScwwclientVersionUpdate, OnSCNeedUpdateVersion);
            LE_Event_Mgr.Get().DelEvent("NeedUpdateVersion", NeedUpdateVersion);
            TimerManager.Instance.RemoveTimer(mTimer);
            mTimer = null;
            base.Dispose();
        }

        /// <summary>
        /// Only the last segment is compared, so saved "1.2.7" against "1.3.7" needs no update,
        /// while against "1.2.8" it does. An empty server version clears the flag and returns
        /// before the dialog check.
        /// </summary>
        public void OnSCNeedUpdateVersion(object obj)
        {
            SCWWClientVersionUpdate body = obj as SCWWClientVersionUpdate;
            if (body != null)
            {
                this.noticeInfoStr = body.UpdateMessage;
                this.isNeedUpdateVersion = false;
                if (string.IsNullOrEmpty(body.Version))
                {
                    return;
                }

                string saveStr = PlayerPrefs.GetString("wkversion", "");
                if (string.IsNullOrEmpty(saveStr))
                {
                    isNeedUpdateVersion = true;
                }
                else
                {
                    string[] strs = saveStr.Split('.');
                    string saveV = strs[strs.Length - 1];
                    strs = body.Version.Split('.');
                    string requestV = strs[strs.Length - 1];
                    if (!saveV.Equals(requestV))
                    {
                        isNeedUpdateVersion = true;
                    }
                }
            }


            // Also reached when the message is not SCWWClientVersionUpdate; the flag left by an
            // earlier message then decides.
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                NeedUpdateVersion(null);
            }

        }

        public void NeedUpdateVersion(object obj)
        {
            if (Singleton<ServerVersionUpdateCheckMod>.Inst.isNeedUpdateVersion == true)
            {
                ShowTips();
            }
        }

        /// <summary>
        /// The dialog has no left button, so quitting is the only choice offered.
        /// </summary>
        public void ShowTips()
        {
            var commonParam = new DialogCommonParam();
            commonParam.titleText = "";
            commonParam.text = noticeInfoStr;
            commonParam.isShowLeft = false;
            commonParam.rightBtnAction = () =>
            {
                Singleton<RoomMod>.Inst.QuitGame();
            };
            DialogCommon._ins.Open(null, null, commonParam);
        }

        public void Disconnect()
        {
        }

    }
}
