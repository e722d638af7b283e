/*
 * Item details popup. Two static Open overloads build an ItemTipsInfo. The string overload leaves
 * itemId, itemType and propType at their defaults, so the suit and play buttons and the head frame
 * stay hidden. The overload that takes WKCommonRewardData fills those fields as well. OnShow hands
 * the info to DlgWKItemTipsInfo.InitUI. Button 100 opens the avatar preview, except during the
 * GAME state. Button 200 opens DlgWKShopShowSvga.
 */
using System;
using Common;
using Common.Config;
using Newtonsoft.Json;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWKItemTips : DlgBase
    {
        public static readonly DlgWKItemTips Ins = new DlgWKItemTips();
        const string UIName = "DlgWKItemTips";

        private DlgWKItemTipsInfo _info;

        private ItemTipsInfo tipsInfo;
        
        private Animation rootAnim;
        public static void Open(string iconPath, string itemName,string goodsType,string itemNumber, string itemDescription)
        {
            ItemTipsInfo tipsInfo = new ItemTipsInfo()
            {
                iconPath = iconPath, itemName = itemName,goodsType = goodsType, itemNumber = itemNumber, itemDescription = itemDescription
            };
            Ins.Open(null, null, tipsInfo);
        }
        
        public static void Open(WKCommonRewardData itemData)
        {
            ItemTipsInfo tipsInfo = new ItemTipsInfo()
            {
                itemId = itemData.id,itemType = itemData.type, iconPath = itemData.icon, itemName = itemData.title,
                propType = itemData.propType, goodsType = itemData.goodTypeName, itemNumber = itemData.num.ToString(), itemDescription = itemData.goodDesc
            };
            Ins.Open(null, null, tipsInfo);
        }

        public override void Open(Action closeF, Transform trs, object param)
        {
            tipsInfo = param as ItemTipsInfo;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            GameObject[] agos = m_Dlg.relatedGameObject;
            rootAnim = agos[0].GetComponent<Animation>();
            // The view component sits on the dialog root passed in, not on one of the related
            // objects.
            _info = go.GetComponent<DlgWKItemTipsInfo>();

            SetEvent((int)UIEventType.Click, (int)UIGOJumpName.close, OnClickClose);
            SetEvent((int)UIEventType.Click, 100, OnClickBtnSuit);
            SetEvent((int)UIEventType.Click, 200, OnClickBtnPlay);
        }

        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(tipsInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        void OnClickClose(int conId, object obj)
        {
            // Plays rootAnim and then calls Close, unlike the two buttons below, which close or
            // open at once.
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }
        
        void OnClickBtnSuit(int a, object b)
        {
            // The click payload b is read as an int id and passed to DlgWKAvatarShow, whose Open
            // converts it again into its dress id.
            int id = System.Convert.ToInt32(b);
            Debugger.LogError("====点击预览avatar装扮===="+id);
            // During the GAME state only a toast is shown. In both branches this popup then closes
            // without the exit animation.
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                CommonUIUtils.ShowToast("请在准备阶段进行预览");
            }
            else
            {
                DlgWKAvatarShow._ins.Open(null,null,id);
            }
            Close();
        }
        
        void OnClickBtnPlay(int a, object b)
        {
            int id = System.Convert.ToInt32(b);
            DlgWKShopShowSvga._ins.Open(null,null,id);
        }
    }
}
