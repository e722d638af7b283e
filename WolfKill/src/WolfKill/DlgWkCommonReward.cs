/*
 * Shows a reward popup whose title and rewards come from the WKCommonRewardParam passed to Open.
 * Open stores the parameter before the prefab loads. OnInit binds the close button and caches the
 * widgets. Each OnShow calls the currency module's GetWallInfo and then lays out the rewards. More
 * than six rewards go into a scrolling WKUIList, filled through a per-index callback; six or fewer
 * are cloned from a hidden template into a grid. OnHide destroys both sets of generated items, so
 * every show rebuilds them from the current parameter.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace WolfKill
{
    public class WKCommonRewardParam
    {
        public string title;
        /// <summary>
        /// Only the scrolling-list path reads this; the grid path always passes true to SetData.
        /// </summary>
        public bool useNativeSize;
        public List<WKCommonRewardData> rewardList;
    }

    public partial class DlgWkCommonReward : DlgBase
    {
        private const string UIName = "DlgWkCommonReward";
        public static readonly DlgWkCommonReward _ins = new DlgWkCommonReward();
        private UIText txtTitle;
        private GameObject rootRewardObj;

        private Transform rewardTrans;
        private WKUIList uiRewardList;
        private GameObject tempRewardItem;

        private GameObject rootObj;
        private Animation rootAnim;

        private RectTransform listContent;

        /// <summary>
        /// Expected to hold a non-null rewardList by the time OnShow runs, since SetRewardInfo
        /// reads it without a check.
        /// </summary>
        private WKCommonRewardParam rewardParam;

        public override void Open(Action closeF, Transform trs, object param)
        {
            rewardParam = param as WKCommonRewardParam;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((ushort)Btn_Page.btn_Page, (int) UI_Event.Fun_Close, OnClickBtnClose);
        }

        private void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            txtTitle = gos[(int) GameObjs.Title].GetComponent<UIText>();
            rootRewardObj = gos[(int) GameObjs.Root_Reward];
            rewardTrans = rootRewardObj.GetComponent<Transform>();
            uiRewardList = gos[(int) GameObjs.UIRewardList].GetComponent<WKUIList>();
            tempRewardItem = gos[(int) GameObjs.Template_RewardItem];
            rootObj = gos[(int) GameObjs.Root];
            rootAnim = rootObj.GetComponent<Animation>();

            listContent = gos[(int) GameObjs.ListContent].GetComponent<RectTransform>();

        }

        public override void OnShow()
        {
            base.OnShow();
            IxsaRa.Singleton<WkCurrencyMod>.Inst.GetWallInfo();

            SetRewardInfo();
        }

        public override void OnHide(int Code)
        {
            Utils.ClearChild(rewardTrans);
            uiRewardList.DestroyAllCells();

            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void SetRewardInfo()
        {
            txtTitle.SetText(rewardParam.title);

            List<WKCommonRewardData> rewardList = rewardParam.rewardList;
            int rewardCount = rewardList.Count;
            // Example: 7 rewards take the scrolling list, while 6 or fewer use the fixed grid
            // under rootRewardObj.
            if (rewardCount > 6)
            {
                rootRewardObj.SetActive(false);
                uiRewardList.gameObject.SetActive(true);

                int count = Mathf.CeilToInt(rewardCount / 3f);
                // The list calls OnItemUpdate_Reward with each index from 0 to rewardCount - 1 to
                // fill its cells.
                uiRewardList.CreateStatic(OnItemUpdate_Reward, rewardCount);

                // Started on UIManager.instance, so the position reset runs after the list has
                // been built.
                UIManager.instance.StartCoroutine(DelaySetContentPos()); 
            }
            else
            {
                rootRewardObj.SetActive(true);
                uiRewardList.gameObject.SetActive(false);

                // Removes earlier clones so a repeated show does not stack items.
                Utils.ClearChild(rewardTrans);
                // Four rewards give a constraint of 2 (a two-by-two block); every other count up
                // to six uses 3, e.g. 5 rewards lay out as 3 then 2.
                int rowCount = rewardCount == 4 ? 2 : 3;
                rootRewardObj.GetComponent<GridLayoutGroup>().constraintCount = rowCount;
                for (int i = 0; i < rewardCount; i++)
                {
                    GameObject rewardItemGo = UnityEngine.Object.Instantiate(tempRewardItem, rewardTrans);
                    WkCommonRewardItem rewardItem = rewardItemGo.GetComponent<WkCommonRewardItem>();
                    // The template is kept inactive, so each clone has to be switched on.
                    rewardItemGo.gameObject.SetActive(true);
                    rewardItem.SetData(rewardList[i], true);
                }

                // Makes the grid compute its size now rather than on the next layout pass.
                CommonUIUtils.ForceRebuildLayoutImmediate(rewardTrans);
            }
        }

        IEnumerator DelaySetContentPos()
        {
            // Waits a quarter second, then sets only the content's vertical anchored offset to 0
            // and keeps x.
            yield return new WaitForSeconds(.25f);
            var pos = listContent.anchoredPosition;
            pos.y = 0;
            listContent.anchoredPosition = pos;
        }

        private void OnItemUpdate_Reward(int idx, GameObject obj)
        {
            WKCommonRewardData data = rewardParam.rewardList[idx];
            obj.GetComponent<WkCommonRewardItem>().SetData(data, rewardParam.useNativeSize);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            // Plays the root Animation and passes Close as the callback.
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }
    }
}
