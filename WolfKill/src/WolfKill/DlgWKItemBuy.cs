/*
 * Purchase confirmation popup for an emoji item. The static Open passes a PlayerEmojiResponse as
 * the param, and the instance Open stores it before loading the prefab. OnInit binds the icon,
 * name, price, tip and background by index and plays the pop-in animation. OnShow fills in the
 * image from its URL, the title and the cost. Buy sends the purchase through RoomMod and then
 * closes with the pop-out animation; close only plays that animation.
 */
using UnityEngine;
using System;
using Cinemachine;
using Common;
using Common.Config;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using SelveVia;
using IxsaRa;

namespace WolfKill
{
    public class DlgWKItemBuy : DlgBase
    {
        private PlayerEmojiResponse emojiInfo;
        const string UIName = "DlgWKItemBuy";
        public static readonly DlgWKItemBuy Ins = new DlgWKItemBuy();
        
        public UIImage imgIcon;
        public UIText txtName;
        public UIText txtPrice;
        public GameObject tipObj;
        public UIImage imgBg;
        public static void Open(PlayerEmojiResponse emoji)
        {
            Ins.Open(null, null, emoji);
        }
        public override void Open(Action closeF, Transform trs, object param)
        {
            // emojiInfo must be a PlayerEmojiResponse. OnShow reads its fields without checking
            // for null.
            emojiInfo = param as PlayerEmojiResponse;
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            GameObject[] agos = m_Dlg.relatedGameObject;
            imgIcon = agos[0].GetComponent<UIImage>();
            txtName = agos[1].GetComponent<UIText>();
            txtPrice = agos[2].GetComponent<UIText>();
            tipObj = agos[3];
            imgBg = agos[4].GetComponent<UIImage>();
    	    SetEvent((int)UIEventType.Click, (int)UIGOJumpName.close, OnClickClose);
    	    SetEvent((int)UIEventType.Click, 100, OnClickBuy);// 购买
            CommonUIUtils.DoPopShowAnimation(tipObj,imgBg);
        }
        public override void OnShow()
        {
    	    base.OnShow();
            HttpLoad.inst.LoadImage(emojiInfo.emojiUrl, imgIcon);
            txtName.text = emojiInfo.title;
            txtPrice.text = emojiInfo.costs.ToString();
        }
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }
    	
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        void OnClickBuy(int a,object b)
        {
            // The buy request goes out before the close animation starts. The close animation then
            // calls Close once it has finished.
            Singleton<RoomMod>.Inst.BuyProp(emojiInfo.emojiId,emojiInfo.title);
            CommonUIUtils.DoPopCloseAnimation(tipObj,imgBg,Close);
        }
        void OnClickClose(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(tipObj,imgBg,Close);
        }
    }
}
