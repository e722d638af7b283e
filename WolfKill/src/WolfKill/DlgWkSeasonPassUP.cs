/*
 * Lets the player choose how many season-pass levels to buy at once and shows the total cost
 * first. The level data arrives as a SeasonPassFastUpLevel through Open. OnShow resets the count
 * to 1 and fills in the reward preview and the cost. The minus, plus and max buttons change curNum
 * between 1 and canPuyLevel, and every change goes through RefreshNumAddCost. Confirm sends the
 * count, the current user's uid and the goods list to BuyPassportScore, then closes the dialog.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkSeasonPassUP : DlgBase
    {
        public static readonly DlgWkSeasonPassUP _ins = new DlgWkSeasonPassUP();

        private const string UIName = "DlgWkSeasonPassUP";

        private Animation rootAnim;
        private UIText txtTitle;
        private UIText txtDesc;
        private WkCommonRewardItem rewardItem;
        private UIText txtNum;
        private UIButton btnSub;
        private UIButton btnAdd;
        private UIButton btnMax;
        private Transform panelCostTrans;
        private UIImage imgCost;
        private UIText txtCost;

        /// <summary>
        /// This is the number of levels to buy. It is reset to 1 both on show and on Clear.
        /// </summary>
        private int curNum;
        
        /// <summary>
        /// It is set only when Open gets a non-null parameter, and the cast throws if the parameter
        /// is of another type. Every refresh and button reads it, so it must be set before the
        /// first show.
        /// </summary>
        private SeasonPassFastUpLevel fastUpLevel;
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                fastUpLevel = (SeasonPassFastUpLevel) param;
            }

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
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, -1, OnClickBtnClose);
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, 100, OnClickBtnSub);
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, 200, OnClickBtnAdd);
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, 300, OnClickBtnMax);
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, 1000, OnClickBtnSure);
        }
    
        private void InitUIObjs()
        {
            // The slots are fixed by the prefab: 0 is the animation root, 1 and 2 are texts, 3 the
            // reward item, 4 the count, 5 to 7 the sub, add and max buttons, 8 the cost panel, and
            // 9 and 10 the cost icon and text.
            GameObject[] gos = m_Dlg.relatedGameObject;
        
            rootAnim = gos[0].GetComponent<Animation>();
            txtTitle = gos[1].GetComponent<UIText>();
            txtDesc = gos[2].GetComponent<UIText>();
            rewardItem = gos[3].GetComponent<WkCommonRewardItem>();
            txtNum = gos[4].GetComponent<UIText>();
            btnSub = gos[5].GetComponent<UIButton>();
            btnAdd = gos[6].GetComponent<UIButton>();
            btnMax = gos[7].GetComponent<UIButton>();
            panelCostTrans = gos[8].transform;
            imgCost = gos[9].GetComponent<UIImage>();
            txtCost = gos[10].GetComponent<UIText>();
        }

        public override void OnShow()
        {
            base.OnShow();
            curNum = 1;
            SetFastUpLevelInfo();
        }
        
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            curNum = 1;
            base.Clear();
        }
        
        private void SetFastUpLevelInfo()
        {
            // Only the first entry of goods is previewed, so goods must hold at least one item or
            // the index throws.
            rewardItem.SetData(fastUpLevel.goods[0], true);
            RefreshNumAddCost();
        }

        private void RefreshNumAddCost()
        {
            txtNum.SetText(curNum.ToString());
            // The cost is the count times the unit price. For example, 3 levels at price 40 show
            // 120.
            txtCost.SetText((curNum*fastUpLevel.price).ToString());
            // The cost text changes length with the number, so the panel layout is recalculated
            // right after the text is set.
            CommonUIUtils.ForceRebuildLayoutImmediate(panelCostTrans);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            CloseFunc();
        }

        private void CloseFunc()
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        private void OnClickBtnSub(int conId, object obj)
        {
            // The lower bound is 1. A click at 1 only shows a toast and leaves the count and
            // display unchanged.
            if (curNum <= 1)
            {
                CommonUIUtils.ShowToast("已是最小提升等级");
                return;
            }
            curNum--;
            RefreshNumAddCost();
        }

        private void OnClickBtnAdd(int conId, object obj)
        {
            // The upper bound is canPuyLevel. A click at or above it only shows a toast, and the
            // count stays where it is.
            if (curNum>=fastUpLevel.canPuyLevel)
            {
                CommonUIUtils.ShowToast("已达购买上限");
                return;
            }
            curNum++;
            RefreshNumAddCost();
        }
        
        private void OnClickBtnMax(int conId, object obj)
        {
            // This sets the count straight to canPuyLevel and redraws the count and cost.
            curNum = fastUpLevel.canPuyLevel;
            RefreshNumAddCost();
        }

        private void OnClickBtnSure(int conId, object obj)
        {
            // The request uses the count on screen, the uid from the shared user store and the
            // whole goods list. The close animation starts only after the call has been made.
            SeasonPassMod.Inst.BuyPassportScore(curNum, Selrevio.Const.Store.userData.uid,fastUpLevel.goods);
            CloseFunc();
        }
    }
}
