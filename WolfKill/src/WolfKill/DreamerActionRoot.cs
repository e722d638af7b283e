/*
 * Runs a three-skill choice panel. Each button shows a selection marker on itself and writes its
 * own fixed string into the shared SkillMod.Inst.SpecialSkillParam. InitRoot stores the cancel and
 * confirm callbacks and resets to index 0, which clears both the markers and the parameter.
 * Confirm reaches the callback only when SkillMod reports a chosen target and a skill is selected;
 * give-up calls the cancel callback at once.
 */
using System;
using IxsaRa;
using IxsaRa.Utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public class DreamerActionRoot : MonoBehaviour
    {
        public GameObject BtnRoot;
        public UIButton Skill1;
        public UIButton Skill2;
        public UIButton Skill3;
        public UIButton ConfirmBtn;
        public UIButton GiveUpBtn;

        /// <summary>
        /// Both callbacks stay null until InitRoot, and the ?. calls make the buttons no-ops before
        /// that.
        /// </summary>
        private Action CancelAction;

        private Action ConfirmAction;

        /// <summary>
        /// Paired with OnDisable's RemoveAllListeners, so each enable leaves exactly one handler
        /// per button.
        /// </summary>
        private void OnEnable()
        {
            Skill1.onClick.AddListener(OnClick1);
            Skill2.onClick.AddListener(OnClick2);
            Skill3.onClick.AddListener(OnClick3);
            ConfirmBtn.onClick.AddListener(OnClickConfirm);
            GiveUpBtn.onClick.AddListener(OnClickGiveUp);
        }

        private void OnDisable()
        {
            Skill1.onClick.RemoveAllListeners();
            Skill2.onClick.RemoveAllListeners();
            Skill3.onClick.RemoveAllListeners();
            ConfirmBtn.onClick.RemoveAllListeners();
            GiveUpBtn.onClick.RemoveAllListeners();
        }

        public void InitRoot(Action cancelSkillAction, Action confirmAction)
        {
            CancelAction = cancelSkillAction;
            ConfirmAction = confirmAction;
            // Resetting here discards any value an earlier panel left in SpecialSkillParam.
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
            // Example: after InitRoot with no skill pressed, SpecialSkillParam is null, so this
            // returns at the second check even if a target is chosen.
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
            // The first child of each skill button is its highlight. Exactly one shows for index 1
            // to 3, and none for 0.
            Utils.SafeActive(Skill1.transform.GetChild(0).gameObject, index == 1);
            Utils.SafeActive(Skill2.transform.GetChild(0).gameObject, index == 2);
            Utils.SafeActive(Skill3.transform.GetChild(0).gameObject, index == 3);
        }

        //* 选择技能
        private void SetSkillParam(int index)
        {
            // Index 0, or anything above 3, sets null, which keeps confirm blocked.
            if (index == 1)
            {
                SkillMod.Inst.SpecialSkillParam = "10132";
            }
            else if (index == 2)
            {
                SkillMod.Inst.SpecialSkillParam = "10133";
            }
            else if (index == 3)
            {
                SkillMod.Inst.SpecialSkillParam = "10134";
            }
            else
            {
                SkillMod.Inst.SpecialSkillParam = null;
            }
        }
    }
}
