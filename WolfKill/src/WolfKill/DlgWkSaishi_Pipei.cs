/*
 * Shows a matchmaking wait dialog with a text whose trailing dots cycle every half second, plus a
 * player counter once the server reports one. Mate info events update the counter. A match-start
 * event closes this dialog, the main dialog for the current match type and the type selection
 * dialog, then opens the board show dialog. The cancel button sends a cancel request and
 * broadcasts "SaiShi_CancelMate".
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public partial class DlgWkSaishi_Pipei : DlgBase
    {
        public static readonly DlgWkSaishi_Pipei _ins = new DlgWkSaishi_Pipei();
        private const string UIName = "DlgWkSaishi_Pipei";

        /// <summary>
        /// Display strings looked up by id when the instance is created.
        /// </summary>
        private readonly string kCancelPipei = WkStrHelper.GetSafeStr(10180002);
        private readonly string kTxtPipei = WkStrHelper.GetSafeStr(10191012);

        private UIText textPipei;
        private UIText textCancelPipei;

        private int curDotNum;
        private int curPeopleNum;
        /// <summary>
        /// A total of 0 means no count has arrived yet, and the counter suffix stays hidden.
        /// </summary>
        private int totalPeopleNum;


        private GmTimer timerPipei;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent((int)CLICK, -1, OnClickBtnCancelPipei);
        }

        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            textPipei = objs[0].GetComponent<UIText>();
            textCancelPipei = objs[1].GetComponent<UIText>();
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            textCancelPipei.SetText(kCancelPipei);
            ShowTextPipeiAnim();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SaiShi_RefreshMateInfo", RefreshMateInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SaiShi_MatedEnterGame", MateSuccEnterGame);
        }


        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SaiShi_RefreshMateInfo", RefreshMateInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SaiShi_MatedEnterGame", MateSuccEnterGame);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            RemoveTimerPipei();
            base.Clear();
        }


        private void ShowTextPipeiAnim()
        {
            // Any running timer is removed first, so showing the dialog again does not stack a
            // second looping timer.
            RemoveTimerPipei();
            curDotNum = 0;
            curPeopleNum = 1;
            totalPeopleNum = 0;
            // A looping tick every .5f calls RefreshTextPipei until RemoveTimerPipei or Clear
            // removes it.
            timerPipei = TimerManager.Instance.CreateTimer(TimerType.TT_TickLoop, true, .5f, RefreshTextPipei);
        }

        public void RemoveTimerPipei()
        {
            if (timerPipei != null)
            {
                TimerManager.Instance.RemoveTimer(timerPipei);
                timerPipei = null;
            }
        }

        /// <summary>
        /// Advances the dot count through 1, 2, 3 and back to 1. Once a total is known, it appends
        /// the counter, e.g. "(2/6)".
        /// </summary>
        public void RefreshTextPipei()
        {
            curDotNum++;
            if (curDotNum > 3) curDotNum = 1;

            if (totalPeopleNum > 0)
            {
                var numStr = $@"({curPeopleNum}/{totalPeopleNum})";
                RefreshTextPipeiStr(curDotNum, numStr);
            }
            else RefreshTextPipeiStr(curDotNum);
        }

        public void RefreshTextPipeiStr(int curDotNum, string numStr = "")
        {
            // Maps any count to 1 to 3 dots. Example: 3 gives 3, 2 gives 2, 1 gives 1, and 4 gives
            // 2 (4 % 3 = 1, 4 % 2 = 0).
            var num = (curDotNum % 3 == 0) ? 3 : ((curDotNum % 2 == 0) ? 2 : 1);
            textPipei.SetText(kTxtPipei + new string('.', num) + numStr);
        }

        /// <summary>
        /// Takes the counts from the event and redraws immediately; this also advances the dots one
        /// step outside the timer.
        /// </summary>
        private void RefreshMateInfo(object obj)
        {
            var data = obj as SCWWContestMateInfo;

            curPeopleNum = data.PlayerCount;
            totalPeopleNum = data.TotalPlayerCount;
            RefreshTextPipei();
        }

        private void MateSuccEnterGame(object obj)
        {
            Close();
            var smod = Singleton<SaishiMod>.Inst;
            // Only the main dialog for the current match type is closed.
            if (smod.kMatchType == smod.kMatchType_JBS)
            {
                DlgWkJinBiaoSai_Main._ins.Close();
            }
            else if (smod.kMatchType == smod.kMatchType_LWS)
            {
                DlgWkLangWangSai_Main._ins.Close();
            }
            else if (smod.kMatchType == smod.kMatchType_HHSY)
            {
                DlgWkHaoHuaShengYan_Main._ins.Close();
            }

            DlgWkSaiShi_SelectType._ins.Close();

            // Without start data, only the dialogs are closed and the board show dialog is not
            // opened.
            if (obj == null) return;
            var dataObj = obj as SCWWContestMateStart;
            DlgWkSaishi_BoardShow._ins.Open(default, null, dataObj.MatchStartInfo.RoomType);   //eSaiShiRoomType
        }


        /// <summary>
        /// Sends the cancel request, closes the dialog, then broadcasts the cancel with no payload.
        /// </summary>
        private void OnClickBtnCancelPipei(int conId, object obj)
        {
            Singleton<SaishiMod>.Inst.SendCancelMate();
            Close();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SaiShi_CancelMate", null);   //取消匹配类型
        }
    }
}
