/*
 * Runs a two-skill choice panel. Each skill button lights its own marker and writes a fixed string
 * into the shared SkillMod.Inst.SpecialSkillParam. Confirm and give-up forward to callbacks from
 * the caller. InitRoot must run first to store those callbacks, and it resets the choice to index
 * 0, which hides both markers and nulls the parameter.
 */
using System;
using IxsaRa;
using IxsaRa.Utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public class CastingActionRoot : MonoBehaviour
    {
        public GameObject BtnRoot;
        public UIButton Skill1;
        public UIButton Skill2;
        public UIButton ConfirmBtn;
        public UIButton GiveUpBtn;

        /// <summary>
        /// Null until InitRoot runs, so give-up does nothing before then.
        /// </summary>
        private Action CancelAction;

        private Action ConfirmAction;

        /// <summary>
        /// Listeners are added on each enable and all removed on disable, so repeated show/hide
        /// cycles never stack handlers.
        /// </summary>
        private void OnEnable()
        {
            Skill1.onClick.AddListener(OnClick1);
            Skill2.onClick.AddListener(OnClick2);
            ConfirmBtn.onClick.AddListener(OnClickConfirm);
            GiveUpBtn.onClick.AddListener(OnClickGiveUp);
        }

        private void OnDisable()
        {
            Skill1.onClick.RemoveAllListeners();
            Skill2.onClick.RemoveAllListeners();
            ConfirmBtn.onClick.RemoveAllListeners();
            GiveUpBtn.onClick.RemoveAllListeners();
        }

        public void InitRoot(Action cancelSkillAction, Action confirmAction)
        {
            CancelAction = cancelSkillAction;
            ConfirmAction = confirmAction;
            // Resetting here clears any parameter left in SkillMod, so confirm stays blocked until
            // Skill1 or Skill2 is pressed.
            OnClick0();
        }

        public void SetButtonRoot(bool show)
        {
            BtnRoot.SetActive(show);
        }

        private void OnClick0()
        {
            OnClickBtn(0);
            SetSkillParam(0);
        }
        
        private void OnClick1()
        {
            OnClickBtn(1);
            SetSkillParam(1);
        }

        private void OnClick2()
        {
            OnClickBtn(2);
            SetSkillParam(2);
        }

        private void OnClickConfirm()
        {
            // Both checks must pass: SkillMod reports a chosen target, and a skill parameter is
            // set.
            if (SkillMod.Inst.CheckIfSkillSelectTarget() == false)
            {
                return;
            }

            if (SkillMod.Inst.SpecialSkillParam == null)
            {
                return;
            }

            ConfirmAction?.SafeInvoke();
        }

        private void OnClickGiveUp()
        {
            //*取消技能
            CancelAction?.SafeInvoke();
        }

        private void OnClickBtn(int index)
        {
            // Child 0 of each skill button is its selection marker; index 0 matches neither,
            // hiding both.
            Utils.SafeActive(Skill1.transform.GetChild(0).gameObject, index == 1);
            Utils.SafeActive(Skill2.transform.GetChild(0).gameObject, index == 2);
        }

        //* 选择技能
        private void SetSkillParam(int index)
        {
            if (index == 1)
            {
                // Any index other than 1 or 2 falls to the null branch, which keeps OnClickConfirm
                // from calling ConfirmAction.
                SkillMod.Inst.SpecialSkillParam = "10592";
            }
            else if (index == 2)
            {
                SkillMod.Inst.SpecialSkillParam = "10593";
            }
            else
            {
                SkillMod.Inst.SpecialSkillParam = null;
            }
        }
    }
}
