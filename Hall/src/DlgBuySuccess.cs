/*
 * Shows a confirmation after a purchase or gift, driven by a BuySuccessParam passed to Open. While
 * it is visible, the bottom navigation dialog is closed, and it is reopened on hide if it had been
 * open. The content shows either the buyer's avatar with an SVGA or a plain icon, and both buttons
 * close the dialog and pop it from UINameStack.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using Selrevio;

/// <summary>
/// Content of the success dialog. iconUrl is an SVGA when isShowAvatar is set and an image
/// otherwise; isGive and isBuyMoneyPack choose the title.
/// </summary>
public class BuySuccessParam
{
         public string avatar;
         public string iconUrl;
         public string content;
         public bool isShowAvatar;
         public bool isGive;
         public bool isBuyMoneyPack;
}


public class DlgBuySuccess : DlgBase
{
    
   
         public static DlgBuySuccess _ins = new DlgBuySuccess();
         public BuySuccessParam _buySuccessParam;
    
         public override void Open(Action closeF, Transform trs, object param)
         {
              if (param != null)
              {
                   _buySuccessParam = (BuySuccessParam)param;
              }
              base.LoadPrefab("DlgBuySuccess", closeF, trs);
              UINameStack.Push(mz_Name);
              TopUIName = UINameStack.Peek();
         }

         public override void OnInit(GameObject go)
         {
              var RelatedGo = m_Dlg.relatedGameObject;
              m_Cmp["Title"] = RelatedGo[0].GetComponent<UIText>();
              m_Cmp["Content"] = RelatedGo[1].GetComponent<UIText>();
              m_Cmp["Head"] = RelatedGo[2].GetComponent<UIImage>();
              m_Cmp["Svga"] = RelatedGo[3].GetComponent<SvgaComponent>();
              m_Cmp["Icon"] = RelatedGo[4].GetComponent<UIImage>();
              m_Cmp["HeadMask"] = RelatedGo[5];
              SetEvent(10, 1, OnConfirm);
              SetEvent(10, 2, OnConfirm);
         }

         /// <summary>
         /// Records whether OnShow closed the bottom navigation, so OnHide reopens it only in that
         /// case.
         /// </summary>
         private bool _needOpenBottomNav;
         public override void OnHide(int Code)
         {
              base.OnHide(Code);
              if (_needOpenBottomNav)
              {
                   DlgBottom._ins.Open(null, null, null);
              }
              
         }


         public override void OnShow()
         {
              base.OnShow();

              if (DlgBottom._ins.m_OnOpen)
              {
                   _needOpenBottomNav = true;
                   DlgBottom._ins.Close();
              }
              else
              {
                   _needOpenBottomNav = false;
              }
              
              // Reads _buySuccessParam without a null check, so Open must have received a param at
              // least once.
              if (_buySuccessParam.isShowAvatar)
              {
                   Tp<GameObject>.Get(m_Cmp["HeadMask"]).SetActive(true);
                   Tp<UIImage>.Get(m_Cmp["Icon"]).gameObject.SetActive(false);
                   HttpLoad.inst.LoadGif(_buySuccessParam.avatar,Tp<UIImage>.Get(m_Cmp["Head"]));
                   Tp<SvgaComponent>.Get(m_Cmp["Svga"]).PlaySvga(_buySuccessParam.iconUrl, null);
              }
              else
              {
                   Tp<GameObject>.Get(m_Cmp["HeadMask"]).SetActive(false);
                   Tp<UIImage>.Get(m_Cmp["Icon"]).gameObject.SetActive(true);
                   HttpLoad.inst.LoadGif(_buySuccessParam.iconUrl,Tp<UIImage>.Get(m_Cmp["Icon"]));
              }

              // The two title checks run in order, so when both flags are set the purchase title
              // wins. When neither is set, the title keeps its earlier text.
              if (_buySuccessParam.isGive)
              {
                   Tp<UIText>.Get(m_Cmp["Title"]).SetText("赠送成功");
              }

              if (_buySuccessParam.isBuyMoneyPack)
              {
                   Tp<UIText>.Get(m_Cmp["Title"]).SetText("购买成功");
              }
              
              Tp<UIText>.Get(m_Cmp["Content"]).SetText(_buySuccessParam.content);
              
         }

         /// <summary>
         /// Bound to both buttons. It pops this dialog from the stack only when it is on top, then
         /// moves TopUIName to the new top.
         /// </summary>
         private void OnConfirm(int a, object b)
         {
              Close();
              if (UINameStack.Count > 0 && UINameStack.Peek() == this.mz_Name)
              {
                   UINameStack.Pop();
                   if (UINameStack.Count > 0)
                   {
                        TopUIName = UINameStack.Peek();
                   }
              }
         }

         public override void NativeBackBtnEvent(object b )
         {
              if(TopUIName==this.mz_Name)
              {
                   this.OnConfirm(0,null);
              }
         }
}
