/*
 * Drives the nominate controls. SetNominateState records the phase. Only phase 3 shows the Guilty
 * button, and only once BctGameMod's selection time is behind the server time. Pressing Guilty
 * swaps the skill area for confirm and give-up and raises OnNominatSelect(1); give-up swaps back
 * and raises OnNominatSelect(0); confirm sends the nominate message through BctGameMod.
 * SetSkillBtnState keeps the first allowed skill from a server notice and labels the skill button
 * with its review name.
 */
using System;
using IxsaRa;
using UnityEngine;
using WolfKill.Config;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public class NominateActionRoot : MonoBehaviour
    {
        public UIButton Guilty;
        public UIButton Confrim;
        public UIButton GiveUp;
        public UIButton SkillBtn;
        public GameObject Skill;
        public AllowUseSkillInfo SkillInfo;
 

        private Action _finishChooseAction;

        /// <summary>
        /// Phase number set by SetNominateState; it starts at 1, where Guilty does nothing.
        /// </summary>
        private int _nominatestate = 1;
        private int _nowChoose = 0; //*当前选择的ID

        private void OnEnable()
        {
            Guilty.onClick.AddListener(OnClick1);
            Confrim.onClick.AddListener(OnClickConfirm);
            GiveUp.onClick.AddListener(OnClickGiveUp);
        }

        public AllowUseSkillInfo GetSkillInfo()
        {
            return SkillInfo;
        }

        private void OnDisable()
        {
            Guilty.onClick.RemoveAllListeners();
            Confrim.onClick.RemoveAllListeners();
            GiveUp.onClick.RemoveAllListeners();
            SkillBtn.onClick.RemoveAllListeners();
            
        }
   
        private void OnClick1()
        {
            // Presses outside phase 3 are ignored.
            if (_nominatestate == 3)
            {
                if (BctGameMod.Inst._currentSelectNominateTime > TimerManager.ServerTime)
                {
                    // Times are in milliseconds. Example: a selection time 2500 ms ahead of
                    // ServerTime gives ceil(2.5) = 3 seconds in the toast, and the press is
                    // refused.
                    var seconds = (int)Mathf.Ceil((BctGameMod.Inst._currentSelectNominateTime - TimerManager.ServerTime) / 1000f);
                    CommonUIUtils.ShowToast(string.Format(ConfStrDictionary.Get(10160179).str, seconds));
                    return;
                }
                
                // Switches to the confirm/give-up layout and relabels the confirm button with the
                // fixed text.
                SetNominateBtnState(false);
                SetNominateText(false);
                Events.TableBoard.OnNominatSelect.SafeInvoke(1);
            }
        }

        private void OnClickConfirm()
        {
            BctGameMod.Inst.SendMsgNominate();
        }

        private void OnClickGiveUp()
        {
            SetNominateBtnState(true);
            Events.TableBoard.OnNominatSelect.SafeInvoke(0);
        }

        public void SetNominateState(int state)
        {
            _nominatestate = state;
            // Guilty is visible only in phase 3 after the wait has passed; the buttons always
            // return to the skill layout.
            Utils.SafeActive(Guilty.gameObject, state == 3 && BctGameMod.Inst._currentSelectNominateTime<TimerManager.ServerTime);
            SetNominateBtnState(true);
        }
        public void SetNominateBtn(bool state)
        {
            // Outside phase 3 the requested state is ignored and Guilty is forced hidden.
            if (_nominatestate != 3)
            {
                Utils.SafeActive(Guilty.gameObject, false);
                return;
            }
            Utils.SafeActive(Guilty.gameObject, state);
        }

        public void SetNominateBtnState(bool state)
        {
            // true shows the skill area and hides confirm and give-up; false does the reverse.
            Skill.SetActive(state);
            Confrim.gameObject.SetActive(!state);
            GiveUp.gameObject.SetActive(!state);
        }

        public void SetNominateText(bool isTiming = true)
        {
            // isTiming true replaces this fixed label with dictionary text 10160172.
            var str = "确定";
            if (isTiming)
            {
                str = WkStrHelper.GetStrDictionary(10160172);
            }
            Confrim.GetComponentInChildren<UIText>().SetText(str);
        }

        //* 技能摸底结果
        public void SetSkillBtnState(SCAllowUseSkillNotice state)
        {
            // SkillInfo is reset first so a null or empty notice leaves no stale skill behind;
            // only element 0 is kept.
            SkillBtn.gameObject.SetActive(state != null && state.SkillInfo.Count > 0);
            SkillInfo = null;
            if (state != null && state.SkillInfo.Count > 0)
            {
                SkillInfo = state.SkillInfo[0];
            }
            if (SkillInfo != null)
            {
                // The button label comes from the skill table entry for the kept skill's id.
                var str = ConfTableRoleSkill.Get(SkillInfo.SkillID).skillReviewName;
                SkillBtn.GetComponentInChildren<UIText>().SetText(str);
            }
        }
    }
}
