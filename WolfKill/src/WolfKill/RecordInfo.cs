/*
 * Builds the scrollable list of game records from RecordItemData and sizes the scroll area to fit
 * it. InitUI loads every record for a council message from WkRecordMod. While the component is
 * enabled, the "RecordInfoUpdate" event appends further batches. Both paths go through the
 * ShowInfo coroutine: create rows, wait 0.15 s, then resize and maybe scroll to the bottom. The
 * close button closes DlgWkRecord and dispatches "RecordInfoClose". OnCloseToDleOld destroys the
 * generated rows before the next showing.
 */
using Common;
using IxsaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class RecordInfo : MonoBehaviour
    {
        public UnityEngine.UI.Button btnClose;
        public GameObject objVoteParent;
        public GameObject objVoteItem;
        public GameObject objInfoTitle;
        public GameObject objInfoContent;

        public GameObject objViewport;
        public ScrollRect scrollRect;

        /// <summary>
        /// Turns true the first time the content fills the viewport, which forces one jump to the
        /// bottom; DlgWkRecord.OnShow resets it.
        /// </summary>
        public bool mIsFullFirst = false;

        private void OnEnable()
        {
            // Listener and event are added on enable and removed on disable, so updates arrive
            // only while the list is visible.
            btnClose.onClick.AddListener(btnCloseOnClick);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RecordInfoUpdate", OnRecordInfoUpdate);
        }

        private void OnDisable()
        {
            btnClose.onClick.RemoveListener(btnCloseOnClick);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RecordInfoUpdate", OnRecordInfoUpdate);
        }

        private void btnCloseOnClick()
        {
            DlgWkRecord._ins.Close();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RecordInfoClose", null);
        }

        public void OnCloseToDleOld()
        {

            // Children at indices 0–2 are kept. The loop runs backward so that destroying a child
            // does not shift the indices still to visit, and DestroyImmediate removes the rows
            // before any rebuild.
            for (int i = objVoteParent.transform.childCount - 1; i >= 3; i--)
            {
                DestroyImmediate(objVoteParent.transform.GetChild(i).gameObject);
            }
        }

        private void OnRecordInfoUpdate(object obj)
        {
            List<RecordItemData> records = obj as List<RecordItemData>;
            if (records == null)
            {
                return;
            }
            // Auto-scroll is requested only when the view is already at the bottom (normalized
            // position 0). A reader who has scrolled up is not pulled down by new records.
            bool scrollToEnd = Mathf.Abs(scrollRect.verticalNormalizedPosition - 0) < 0.000001;
            StartCoroutine(ShowInfo(records, scrollToEnd));
        }

        IEnumerator ShowInfo(List<RecordItemData> records, bool scrollToEnd = true)
        {
            CreateItem(records);
            // Measuring happens 0.15 s after the rows are created, not in the same frame.
            yield return new WaitForSeconds(0.15f);
            ResizeScrollView(scrollToEnd);
        }

        public void InitUI(SCCouncilInfo scCouncilInfo)
        {
            List<RecordItemData> allRecordData = IxsaRa.Singleton<WkRecordMod>.Inst.GetRecords(scCouncilInfo);
            StartCoroutine(ShowInfo(allRecordData, true));
        }


        private void CreateItem(List<RecordItemData> allRecordData)
        {
            foreach (var data in allRecordData)
            {
                // Only the first matching kind is used, in this order: title, tickets, trial
                // votes, contents. A title row shows Contents[0], so a title record needs at least
                // one content string.
                if (data.BTitle)
                {
                    var rootInfoTitle = Instantiate(objInfoTitle, objVoteParent.transform);
                    rootInfoTitle.GetComponent<UIText>().text = data.Contents[0];
                    rootInfoTitle.SetActive(true);
                }
                else if (data.Tickets != null && data.Tickets.Count > 0)
                {
                    foreach (var item in data.Tickets)
                    {
                        GameObject rootInfoVoteItem = Instantiate(objVoteItem, objVoteParent.transform);
                        rootInfoVoteItem.GetComponent<VoteItem>().Init(item.seatId, item.castSeatId, data.PoliceSeat, data.bossSeat);
                        rootInfoVoteItem.SetActive(true);
                    }
                }
                else if (data.TrialVotes != null && data.TrialVotes.Count > 0)
                {
                    foreach (var item in data.TrialVotes)
                    {
                        var rootInfoVoteTrialItem = Instantiate(objVoteItem, objVoteParent.transform);
                        rootInfoVoteTrialItem.GetComponent<VoteItem>().InitTrialVote(item.guilty, item.votes, item.wardenSeatID);
                        rootInfoVoteTrialItem.SetActive(true);
                    }
                }
                else if (data.Contents != null && data.Contents.Count > 0)
                {
                    GameObject rootInfoTitleContent = Instantiate(objInfoContent, objVoteParent.transform);
                    rootInfoTitleContent.GetComponent<RecordInfoContentItem>().Init(data.Contents, data.PoliceSeat, data.bossSeat);
                    rootInfoTitleContent.SetActive(true);
                }
            }
            // The templates are hidden after cloning; each clone was activated on its own above.
            objVoteItem.SetActive(false);
            objInfoTitle.SetActive(false);
            objInfoContent.SetActive(false);
            // The background image follows the size of this batch, so an update with an empty list
            // hides it.
            scrollRect.GetComponent<UIImage>().enabled = allRecordData.Count > 0;

        }

        private void ResizeScrollView(bool scrollToEnd)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(objVoteParent.transform as RectTransform);
            // The sized content is the grandparent of the row parent, not the row parent itself.
            RectTransform content = objVoteParent.transform.parent.parent.GetComponent<RectTransform>();
            // 顶部间距
            float topPadding = objViewport.GetComponent<RectTransform>().offsetMin.y;

            float newHeigh = objVoteParent.transform.GetComponent<RectTransform>().sizeDelta.y;
            // Height is the row height plus top padding, capped at 1050. Example: rows 800 and
            // padding 100 give 900, and 900 + 100 is not over 1050, so the list is not full. Rows
            // 1000 give min(1100, 1050) = 1050, and 1050 + 100 > 1050, so it is full.
            newHeigh = Math.Min(newHeigh + topPadding, 1050 + 0);

            content.sizeDelta = new Vector2(content.sizeDelta.x, newHeigh);

            bool isFill = newHeigh + topPadding > 1050.0f;
            // 主要逻辑是未铺满的时候用Mask模式，铺满后用SoftMask模式
            objViewport.GetComponent<Mask>().enabled = !isFill;
            objViewport.GetComponent<UIImage>().enabled = !isFill;
            objViewport.GetComponent<SoftMasking.SoftMask>().enabled = isFill;

            // The first fill always jumps to the bottom, even when this batch did not ask to
            // scroll.
            if (!mIsFullFirst && isFill)
            {
                mIsFullFirst = true;
                scrollRect.verticalNormalizedPosition = 0;
            }
            if (isFill && scrollToEnd)
            {
                scrollRect.verticalNormalizedPosition = 0;
                Debug.Log($"scrollRect.verticalNormalizedPosition = 0.0f");
            }
        }

    }
}
