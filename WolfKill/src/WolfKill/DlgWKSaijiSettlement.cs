/*
 * Shows the season-end result: a title with the reached tier's rating, a Spine animation chosen by
 * tier level, and one reward item per granted good. Open takes the rewards object and loads the
 * prefab, and OnInit binds the widgets and the close button. OnShow draws everything from the
 * stored rewards, so Open must have set them first.
 */
using System;
using WolfKill.Config;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 赛季结算界面
    /// </summary>
    public class DlgWkSaiJiSettlement : DlgBase
    {
        public static DlgWkSaiJiSettlement _ins = new DlgWkSaiJiSettlement();

        private Transform ItemRoot;
        private GameObject itemPrefab;
        private SkeletonGraphic skeletonGraphic;
        private SettlementRewards_saiJi settlementRewards_SaiJi;
        private UIText title;
        private UIText uibtnTex;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // This is a direct cast, so a payload of another type throws here.
            settlementRewards_SaiJi = (SettlementRewards_saiJi)param;
            base.LoadPrefab("DlgWkSaiJiSettlement", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);
            var objs = m_Dlg.relatedGameObject;

            ItemRoot = objs[0].transform;
            itemPrefab = objs[1];

            skeletonGraphic = objs[2].GetComponent<SkeletonGraphic>();
            this.title = objs[3].GetComponent<UIText>();
            this.uibtnTex = objs[4].GetComponent<UIText>();

 
            SetEvent((int)PlayerRoomUIEvent.BtnCloseClick, (int)UIWidgetID.BtnClose, OnBtnClick_close);
        }

        public override void OnShow()
        {
            base.OnShow();
            //这个是 不同段位 的结果名字
            var data = ConfTableRankBase.Get(settlementRewards_SaiJi.rankSn);
            var rating = data.rating;
            // The tier's rating is placed into a dictionary format string to form the title.
            this.title.text = string.Format(ConfStrDictionary.Get(10191005).str, rating);
            //这个是特效
            var animName = "show" + data.rank_level;
            Debugger.Log(" 动画 名字 ：" +animName);
            try
            {
                skeletonGraphic.AnimationState.SetAnimation(0, animName, false);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
            }

            //这个是 奖励的动态生成处理
            CommonUIUtils.DestroyChild(ItemRoot);
            Debugger.Log("道具数量 ：" + settlementRewards_SaiJi.goods.Count);
            for (int i = 0; i < settlementRewards_SaiJi.goods.Count; i++)
            {
                RewardItem_saiJi rewardItem =
                    UnityEngine.Object.Instantiate<GameObject>(itemPrefab, ItemRoot).GetComponent<RewardItem_saiJi>();

                // A clone keeps the template's active state, so each one is switched on
                // explicitly.
                rewardItem.gameObject.SetActive(true);

                rewardItem.SetData(settlementRewards_SaiJi.goods[i].itemNum,
                    settlementRewards_SaiJi.goods[i].itemIcon);
            }
        }

        private void OnBtnClick_close(int a, object b)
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
    }
}
