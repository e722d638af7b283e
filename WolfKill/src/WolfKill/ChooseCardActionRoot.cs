/*
 * Shows a row of skill cards and turns a tap into a skill choice that is confirmed automatically
 * after one second. InitRoot stores the callbacks, fixes the skill list to {1, 2, 3} and loads a
 * formation prefab named after the card count, here "ChooseCard3Formation". Once the prefab loads,
 * each child card is bound to OnClickBtn with its slot index. A tap highlights that slot on every
 * card, maps the slot through _skillIds to a fixed string in SkillMod.Inst.SpecialSkillParam, and
 * restarts a one-shot timer that calls the confirm callback. DoClear, also run on disable, stops
 * the timer, forgets the cards and releases the loader.
 */
using System;
using System.Collections.Generic;
using Common;
using IxsaRa;
using IxsaRa.Utils;
using UnityEngine;
using Object = UnityEngine.Object;


namespace WolfKill
{
    public class ChooseCardActionRoot : MonoBehaviour
    {
        /// <summary>
        /// Skill ids in slot order; its count picks both the prefab name and how many children
        /// SetFormationData reads.
        /// </summary>
        private List<int> _skillIds;
        
        /// <summary>
        /// The pending auto-confirm; OnClickBtn clears the old one before creating another, so at
        /// most one is live.
        /// </summary>
        private GmTimer _delaySendChooseTimer;
        private const float DELAY_SEND_TIME_S = 1f;

        private long _leftTime;

        /// <summary>
        /// Kept so that a reload or DoClear can release the previous prefab load.
        /// </summary>
        private ResLoader _loader;
        public GameObject BtnRoot;
        public UIButton ConfirmBtn;
        public UIButton GiveUpBtn;

        private Action CancelAction;

        private Action ConfirmAction;

        private Transform _parent;
        private List<WkChooseSkillCardItem> _cards;

        private void OnEnable()
        {
            ConfirmBtn.onClick.AddListener(OnClickConfirm);
            GiveUpBtn.onClick.AddListener(OnClickGiveUp);
        }

        private void OnDisable()
        {
            DoClear();
            ConfirmBtn.onClick.RemoveAllListeners();
            GiveUpBtn.onClick.RemoveAllListeners();
        }

        public void InitRoot(Action cancelSkillAction, Action confirmAction)
        {
            _cards = new List<WkChooseSkillCardItem>();
            _parent = gameObject.transform;
            _skillIds = new List<int>() { 1, 2, 3 };
            
            CancelAction = cancelSkillAction;
            ConfirmAction = confirmAction;
            
            LoadChooseCardFormation();
        }

        private void LoadChooseCardFormation()
        {
            int cardNum = _skillIds.Count;
            string prefabPath = $"ChooseCard{cardNum}Formation";

            if (_loader != null)
            {
                _loader.Clear();
            }
            // The callback runs only when the asset is ready, so _cards stays empty and no card
            // can report a tap until then.
            _loader = ResourceManager.instance.CreateLoader(AssetType.PREFAB, prefabPath, prefabPath,
                obj =>
                {
                    GameObject newFormation = obj as GameObject;
                    Animator animator = newFormation.GetComponent<Animator>();
                    if (animator != null)
                    {
                        // In low-memory mode the formation's Animator is switched off rather than
                        // removed.
                        animator.enabled = !AppConst.isLowMemMode;
                    }
                    newFormation.transform.SetParent(_parent);
                    newFormation.SetActive(true);
                    // Scale and position are reset after reparenting so the formation sits at this
                    // root's origin.
                    newFormation.transform.localScale = Vector3.one;
                    newFormation.transform.localPosition = Vector3.zero;
                    
                    SetFormationData(newFormation, cardNum);
                },
                false);
        }

        /// <summary>
        /// Expects the prefab to have at least count children, each with WkChooseSkillCardItem,
        /// ordered like _skillIds; slot i is passed to the card as its index.
        /// </summary>
        private void SetFormationData(GameObject parent, int count)
        {
            for (int i = 0; i < count; i++)
            {
                var cardView = parent.transform.GetChild(i).GetComponent<WkChooseSkillCardItem>();
                var skillId = _skillIds[i];
                cardView.SetOnClickAction(OnClickBtn);
                cardView.SetViewByData(skillId, i);
                
                _cards.Add(cardView);
            }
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

        /// <summary>
        /// index is the slot position reported by the card, not a skill id.
        /// </summary>
        private void OnClickBtn(int index)
        {
            foreach (var card in _cards)
            {
                card.HandleClickCardIndex(index);
            }

            // Example: tapping slot 0 reads _skillIds[0] = 1, so SetSkillParam(1) stores "30693".
            SetSkillParam(_skillIds[index]);

            ClearTimer();
            // Each tap restarts the one-second delay, so only the last tap within that window
            // leads to a confirm. This path calls ConfirmAction directly, without OnClickConfirm's
            // checks.
            _delaySendChooseTimer = TimerManager.Instance.CreateTimer(TimerType.ONCE, false, DELAY_SEND_TIME_S, () =>
            {
                ConfirmAction?.SafeInvoke();
            });
        }

        private void ClearTimer()
        {
            if (_delaySendChooseTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_delaySendChooseTimer);
                _delaySendChooseTimer = null;
            }
        }

        private void SetSkillParam(int index)
        {
            // Receives a skill id from _skillIds; ids outside 1 to 3 set the parameter to null.
            if (index == 1)
            {
                SkillMod.Inst.SpecialSkillParam = "30693";
            }
            else if (index == 2)
            {
                SkillMod.Inst.SpecialSkillParam = "10032";
            }
            else if (index == 3)
            {
                SkillMod.Inst.SpecialSkillParam = "30694";
            }
            else
            {
                SkillMod.Inst.SpecialSkillParam = null;
            }
        }

        /// <summary>
        /// The timer and loader are released only when present; clearing _cards drops the
        /// references but does not destroy the card views.
        /// </summary>
        public void DoClear()
        {
            ClearTimer();
            _cards.Clear();
            if (_loader != null)
            {
                _loader.Clear();
            }
        }
    }
}
