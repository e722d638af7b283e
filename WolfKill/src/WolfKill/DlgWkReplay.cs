/*
 * Builds a post-game replay summary: one result row per camp, an optional skill box stage, then
 * one container per day. Open needs a ReplayData parameter; with any other value it logs an error
 * and loads nothing. OnInit takes the template objects from relatedGameObject in fixed order (0
 * root, 1 camp row, 2 day container, 3 day entry, 4 skill box) and wires the close button. OnShow
 * clears the root, appends the camp rows, the skill box stage and the days in that order, then
 * forces a layout rebuild so the list sizes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static UnityEngine.Object;

namespace WolfKill
{
    public class DlgWkReplay : DlgBase
    {
        public static DlgWkReplay _ins = new DlgWkReplay();
        /// <summary>
        /// Looked up once when the class is first used, not on each showing.
        /// </summary>
        private static readonly string winText = WkStrHelper.GetSafeStr(10190006);
        private static readonly string loseText = WkStrHelper.GetSafeStr(10190007);

        #region fields

        private Transform groupItemRoot;
        private Replay_GroupItem replayGroupItemCamp;
        private Transform replayGroupItemContentDay;
        private Replay_GroupItem_day groupItemDay;
        private Replay_GroupItem_skillBox groupItemSkillBox;
        /// <summary>
        /// Hex colours passed to SetColor: kColorWin for the winning camp, kColorFail for losing
        /// camps or an invalid result.
        /// </summary>
        private string kColorFail = "5D7591";
        private string kColorWin = "CD6144";

        #endregion


        /// <summary>
        /// Set by Open before the prefab loads; OnShow and the helpers read it.
        /// </summary>
        public ReplayData ReplayData { get; private set; }

        #region override methods

        public override void Open(Action closeF, Transform trs, object param)
        {
            var data = param as ReplayData;
            if (data == null)
            {
                Debug.LogError("参数类型错误，无法打开回放对话框");
                return;
            }

            ReplayData = data;
            LoadPrefab("DlgWkReplay", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);

            var objs = m_Dlg.relatedGameObject;
            groupItemRoot = objs[0].transform;
            replayGroupItemCamp = objs[1].GetComponent<Replay_GroupItem>();
            replayGroupItemContentDay = objs[2].transform;
            groupItemDay = objs[3].GetComponent<Replay_GroupItem_day>();
            groupItemSkillBox = objs[4].GetComponent<Replay_GroupItem_skillBox>();

            // Routes this close button event to OnBtnClickClose, which closes the dialog.
            SetEvent(10, 1000, OnBtnClickClose);
        }


        
        public override void OnShow()
        {
            base.OnShow();

            ShowCamp();
            ShowSkillBoxStage();

            // Days are shown in list order; ShowDay uses the index for the entry and passes index
            // + 1 as the displayed day number.
            for (var day = 0; day < ReplayData.dayDatas.Count; ++day) ShowDay(day);

            groupItemRoot.ForceRebuildLayoutImmediate();
        }


        private void ShowCamp()
        {
            // Runs first in OnShow, so it also removes the skill box and day containers from an
            // earlier showing and nothing is duplicated.
            groupItemRoot.DestroyChild();
            CreateCampItem(ReplayData.peopleCamp, EVictoryCamp.GoodPeople, 10190003);
            CreateCampItem(ReplayData.wolfCamp, EVictoryCamp.Wolf, 10190004);
            CreateCampItem(ReplayData.thirdCamp, EVictoryCamp.ThirdPart, 10190005);
        }

        private void CreateCampItem(Dictionary<int, ReplayPlayerData> campData, EVictoryCamp winCampType, int campNameStrId)
        {
            // A camp with no players gets no row at all.
            if (campData.Count <= 0)
                return;
            var groupItem = Instantiate(replayGroupItemCamp, groupItemRoot);
            groupItem.gameObject.SetActive(true);
            // A negative winCamp means no valid result: the row shows the camp name in the fail
            // colour, with no win or lose text.
            var isInvalid = ReplayData.winCamp < 0;
            var campName = WkStrHelper.GetSafeStr(campNameStrId);
            if (isInvalid)
            {
                groupItem.SetDataInvalid(campName.SetColor(kColorFail), campData);
                return;
            }

            // Example: if winCamp equals (int)EVictoryCamp.Wolf, the wolf row reads "name +
            // winText" in kColorWin, and the other camps read "name + loseText" in kColorFail.
            var isWin = ReplayData.winCamp == (int)winCampType;

            var campNameAndResult = isWin
                ? campName + " " + winText
                : campName + " " + loseText;
            groupItem.SetData(campNameAndResult.SetColor(isWin ? kColorWin : kColorFail), isWin, campData);
        }

        private void ShowSkillBoxStage()
        {
            // The stage is added only when skill box data exists and holds at least one entry.
            if (ReplayData.skillBoxStageData != null && ReplayData.skillBoxStageData.skillBoxDatas != null 
                                                     && ReplayData.skillBoxStageData.skillBoxDatas.Count > 0)
            {
                var dayParent = Instantiate(replayGroupItemContentDay, groupItemRoot);
                dayParent.gameObject.SetActive(true);
                // The cloned container may carry children copied from the template; they are
                // cleared before the real entry is added.
                dayParent.DestroyChild();
                var dayData = Instantiate(groupItemSkillBox, dayParent);
                dayData.gameObject.SetActive(true);
                dayData.SetData(ReplayData.skillBoxStageData);
            }
        }


        private void ShowDay(int day)
        {
            var parent = Instantiate(replayGroupItemContentDay, groupItemRoot);
            parent.gameObject.SetActive(true);
            var data = ReplayData.dayDatas[day];
            // Clears children copied from the template container so that only this day's entries
            // remain.
            parent.DestroyChild();
            
            var endInNight = IxsaRa.Singleton<BattleReplayMod>.Inst.EndInNight;
            // Compared against the day stored in the data, not the loop index.
            var isMaxDay = data.day >= IxsaRa.Singleton<BattleReplayMod>.Inst.GetMaxDay();
            
            // Each day gets up to two entries, the first with true and the second with false. The
            // second is skipped on the last day when the game ended in night; for example, with a
            // max day of 3 and EndInNight set, day 3 gets a single entry.
            for (var i = 0; i < 2; ++i)
            {
                if(isMaxDay && endInNight && i == 1)
                    break;
                var dayData = Instantiate(groupItemDay, parent);
                dayData.gameObject.SetActive(true);
                dayData.SetData(i == 0, data, day + 1);
            }
        }



        /// <summary>
        /// Both parameters are ignored; any call just closes the dialog.
        /// </summary>
        private void OnBtnClickClose(int a, object b)
        {
            Close();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Close()
        {
            base.Close();
        }


        public override void Clear()
        {
            base.Clear();
        }

        #endregion
    }
}
