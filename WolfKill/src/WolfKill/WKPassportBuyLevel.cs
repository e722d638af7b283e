/*
 * Lets the player choose how many passport levels to buy at once and sends the purchase. Open
 * stores the passport id and a FastUpLevel offer. Each showing resets the amount to 1 and redraws
 * the reward and cost from goods[0] and price. The sub, add and max buttons move curNum between 1
 * and canPuyLevel and redraw after each change. Confirming calls WKPassportMod.BuyPassportLevel
 * with the chosen amount and then closes through the closing animation.
 */
using DG.Tweening;
using IxsaRa;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WKPassportBuyLevel : DlgBase
    {
        public static readonly WKPassportBuyLevel _ins = new WKPassportBuyLevel();

        const string UIName = "WKPassportBuyLevel";

        Animation rootAnim;
        UIText txtTitle;
        UIText txtDesc;
        WkCommonRewardItem rewardItem;
        UIText txtNum;
        UIButton btnSub;
        UIButton btnAdd;
        UIButton btnMax;
        Transform panelCostTrans;
        UIImage imgCost;
        UIText txtCost;
        UIText txtItemNum;

        int passportId;
        int curNum;

        FastUpLevel fastUpLevel;

        /// <summary>
        /// param must be an object array: a numeric passport id converted with Convert at index 0,
        /// and the FastUpLevel offer at index 1.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            var objs = param as object[];
            passportId = Convert.ToInt16(objs[0]);
            fastUpLevel = objs[1] as FastUpLevel;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnClickBtnSub);
            SetEvent(10, 200, OnClickBtnAdd);
            SetEvent(10, 300, OnClickBtnMax);
            SetEvent(10, 1000, OnClickBtnSure);
        }

        void InitUIObjs()
        {
            GameObject[] gameObjects = (m_Dlg as UIMod).relatedGameObject;
            // CloseFunc uses this animation to play the closing transition.
            rootAnim = gameObjects[0].GetComponent<Animation>();
            txtTitle = gameObjects[1].GetComponent<UIText>();
            txtDesc = gameObjects[2].GetComponent<UIText>();
            rewardItem = gameObjects[3].GetComponent<WkCommonRewardItem>();
            txtNum = gameObjects[4].GetComponent<UIText>();
            btnSub = gameObjects[5].GetComponent<UIButton>();
            btnAdd = gameObjects[6].GetComponent<UIButton>();
            btnMax = gameObjects[7].GetComponent<UIButton>();
            panelCostTrans = gameObjects[8].transform;
            imgCost = gameObjects[9].GetComponent<UIImage>();
            txtCost = gameObjects[10].GetComponent<UIText>();
            txtItemNum = gameObjects[11].GetComponent<UIText>();
        }

        public override void OnShow()
        {
            base.OnShow();
            // Reset on every showing, so the previous choice does not carry over.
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

        void SetFastUpLevelInfo()
        {
            // Only the first goods entry of the offer is shown.
            rewardItem.SetData(fastUpLevel.goods[0]);
            RefreshNumAddCost();
        }

        void RefreshNumAddCost()
        {
            // Amount and cost scale with curNum. For example, goods num 2, price 30 and curNum 3
            // show x6 and cost 90.
            txtItemNum.text = "x" + (curNum * fastUpLevel.goods[0].num).ToString();
            txtNum.SetText(curNum.ToString());
            txtCost.SetText((curNum * fastUpLevel.price).ToString());
            // Rebuilds the cost panel's layout right away so its size matches the new text.
            CommonUIUtils.ForceRebuildLayoutImmediate(panelCostTrans);
        }

        void OnClickBtnClose(int conId, object obj)
        {
            CloseFunc();
        }

        void CloseFunc()
        {
            // Both the close button and the confirm path go through the closing animation before
            // Close.
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        void OnClickBtnSub(int conId, object obj)
        {
            // Lower bound: the amount never goes below 1 through this button.
            if (curNum <= 1)
            {
                CommonUIUtils.ShowToast("已是最小提升等级");
                return;
            }
            curNum -= 1;
            RefreshNumAddCost();
        }

        void OnClickBtnAdd(int conId, object obj)
        {
            // Upper bound: canPuyLevel caps the amount for the add button.
            if (curNum >= fastUpLevel.canPuyLevel)
            {
                CommonUIUtils.ShowToast("已达购买上限");
                return;
            }
            curNum += 1;
            RefreshNumAddCost();
        }

        void OnClickBtnMax(int conId, object obj)
        {
            // Jumps straight to the cap.
            curNum = fastUpLevel.canPuyLevel;
            RefreshNumAddCost();
        }

        void OnClickBtnSure(int conId, object obj)
        {
            // The request is sent and the dialog closes without waiting for a result.
            Singleton<WKPassportMod>.Inst.BuyPassportLevel(passportId, curNum);
            CloseFunc();
        }
    }
}
