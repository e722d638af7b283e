/*
 * Runs a two-option skill panel. Skill1 and Skill2 each show a marker on their first child and
 * store a fixed string in the shared SkillMod.Inst.SpecialSkillParam. InitRoot must supply the
 * cancel and confirm callbacks, and it resets to index 0, which clears both the markers and the
 * parameter. Confirm passes through only when SkillMod reports a chosen target and a skill is
 * selected; give-up passes straight to the cancel callback.
 */
using System;
using Common;
using IxsaRa;
using IxsaRa.Utils;
using UnityEngine;
using Object = UnityEngine.Object;


namespace WolfKill
{
    public class PossessActionRoot : MonoBehaviour
    {
        public GameObject BtnRoot;
        public UIButton Skill1;
        public UIButton Skill2;
        public UIButton ConfirmBtn;
        public UIButton GiveUpBtn;

        /// <summary>
        /// Null until InitRoot; the ?. calls turn the buttons into no-ops before then.
        /// </summary>
        private Action CancelAction;

        private Action ConfirmAction;

        /// <summary>
        /// Each enable adds one listener per button and OnDisable removes them all, so handlers
        /// never accumulate.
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
            // Clears any earlier selection so the confirm checks start blocked.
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

        private void OnClick3()
        {
            OnClickBtn(3);
            SetSkillParam(3);
        }

        private void OnClickConfirm()
        {
            // Example: with a target chosen but no skill pressed, the parameter is null and the
            // second check returns.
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
            // Only indices 1 and 2 light a marker; any other index hides both.
            Utils.SafeActive(Skill1.transform.GetChild(0).gameObject, index == 1);
            Utils.SafeActive(Skill2.transform.GetChild(0).gameObject, index == 2);
        }

        //* 选择技能
        private void SetSkillParam(int index)
        {
            if (index == 1)
            {
                // Note the order: button 1 stores "1002" and button 2 stores "1001"; any other
                // index stores null.
                SkillMod.Inst.SpecialSkillParam = "1002";
            }
            else if (index == 2)
            {
                SkillMod.Inst.SpecialSkillParam = "1001";
            }
            else
            {
                SkillMod.Inst.SpecialSkillParam = null;
            }
        }
    }
}
