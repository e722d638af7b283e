/*
 * Offers three skill buttons whose selection is stored as one of three fixed strings in the shared
 * SkillMod.Inst.SpecialSkillParam. The pressed button shows a marker on its first child. InitRoot
 * must be called to hand over the cancel and confirm callbacks; it also resets the selection to
 * index 0 (no marker, null parameter). Confirm forwards only once SkillMod reports a target and a
 * skill is chosen, while give-up forwards unconditionally.
 */
using System;
using DG.Tweening;
using IxsaRa;
using IxsaRa.Utils;
using UnityEngine;
using WolfKill.Config;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public class DreamerWolfActionRoot : MonoBehaviour
    {
        public GameObject BtnRoot;
        public UIButton Skill1;
        public UIButton Skill2;
        public UIButton Skill3;
        public UIButton ConfirmBtn;
        public UIButton GiveUpBtn;

        /// <summary>
        /// Set only by InitRoot; before that, give-up and confirm reach no callback.
        /// </summary>
        private Action CancelAction;

        private Action ConfirmAction;

        /// <summary>
        /// Listeners are rebuilt on every enable and removed on disable, so a hidden panel reacts
        /// to no clicks.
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
            // Starts each use with nothing picked, so a stale parameter from another panel cannot
            // pass the confirm checks.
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
            // Either failed check returns silently; the player simply sees no response.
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
            // Example: index 2 hides the markers of Skill1 and Skill3 and shows only Skill2's.
            Utils.SafeActive(Skill1.transform.GetChild(0).gameObject, index == 1);
            Utils.SafeActive(Skill2.transform.GetChild(0).gameObject, index == 2);
            Utils.SafeActive(Skill3.transform.GetChild(0).gameObject, index == 3);
        }

        //* 选择技能
        private void SetSkillParam(int index)
        {
            // Indices outside 1 to 3 map to null, leaving confirm blocked until a skill is
            // pressed.
            if (index == 1)
            {
                SkillMod.Inst.SpecialSkillParam = "30662";
            }
            else if (index == 2)
            {
                SkillMod.Inst.SpecialSkillParam = "30663";
            }
            else if (index == 3)
            {
                SkillMod.Inst.SpecialSkillParam = "30664";
            }
            else
            {
                SkillMod.Inst.SpecialSkillParam = null;
            }
        }
    }
}
