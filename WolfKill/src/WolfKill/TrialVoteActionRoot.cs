/*
 * Shows a trial vote panel with guilty and not-guilty choices. _nowChoose holds 0 for no choice, 1
 * for guilty and 2 for not guilty. InitRoot writes the trial ID into the title and resets the
 * choice to 0. Each choice button sends its vote request to WkTrialVotableMod as soon as it is
 * clicked. Confirm therefore only hides the panel and pushes an empty result notice, and only
 * after a choice has been made. Give up sends an abandon request and then hides the panel.
 */
using DG.Tweening;
using IxsaRa;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
        public class TrialVoteActionRoot : MonoBehaviour
        {
            public UIButton Guilty;
            public UIButton NotGuilty;
            public UIButton Confrim;
            public UIButton GiveUp;
            private Action _finishChooseAction;
            private int _nowChoose;

            private void OnEnable()
            {
                Guilty.onClick.AddListener(OnClick1);
                NotGuilty.onClick.AddListener(OnClick2);
                Confrim.onClick.AddListener(OnClickConfirm);
                GiveUp.onClick.AddListener(OnClickGiveUp);
            }


            private void OnDisable()
            {
                Guilty.onClick.RemoveAllListeners();
                NotGuilty.onClick.RemoveAllListeners();
                Confrim.onClick.RemoveAllListeners();
                GiveUp.onClick.RemoveAllListeners();
            }

            public void InitRoot(int trialId)
            {
                // The title text is child 0 of child 0, and the trialId fills the placeholder in
                // the format string fetched by its ID.
                transform.GetChild(0).GetChild(0).GetComponent<UIText>().text = string.Format(WkStrHelper.GetSafeStr(10160101), trialId);
                OnClickBtn(0);
            }

            private void OnClick1()
            {
                OnClickBtn(1);
                Singleton<WkTrialVotableMod>.Inst.SendCSTrialVoteRequest(true);
            }

            private void OnClick2()
            {
                OnClickBtn(2);
                Singleton<WkTrialVotableMod>.Inst.SendCSTrialVoteRequest(false);
            }

            private void OnClickConfirm()
            {
                // Nothing has been chosen yet, so confirm is ignored and the panel stays open.
                if (_nowChoose == 0) return;
                gameObject.SetActive(false);
                Singleton<WkTrialVotableMod>.Inst.OnSctrialVoteResultNotice(new SCTrialVoteResultNotice()); //model层做了删除操作。在这在刷新一次
            }

            private void OnClickGiveUp()
            {
                Singleton<WkTrialVotableMod>.Inst.SendCsTrialAbandonVote();
                gameObject.SetActive(false); 
            }

            private void OnClickBtn(int guilty)
            {
                _nowChoose = guilty;
                // Child 0 of each button is its selected mark; a value of 0 hides both marks.
                Utils.SafeActive(Guilty.transform.GetChild(0).gameObject, guilty == 1);
                Utils.SafeActive(NotGuilty.transform.GetChild(0).gameObject, guilty == 2);
            }
        }
}
