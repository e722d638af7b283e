/*
 * Shows a purchase or gift confirmation built from a BuySuccessParam handed to Open, which
 * DlgWKCoinCharge supplies after a coin buy. OnShow shows either an avatar with an SVGA animation
 * or a plain icon, adjusts the title for gift and money-pack cases, and sets the content text.
 * Both buttons only close it.
 */
using System;
using GameCode.Scripts.Manager;
using Selrevio;
using UnityEngine;

/// <summary>
/// Data carrier read once in OnShow: isShowAvatar selects the layout, and isGive and isBuyMoneyPack
/// choose the title.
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

public class DlgWKBuySuccess : DlgBase
{
    public static DlgWKBuySuccess _ins = new DlgWKBuySuccess();
    private bool _needOpenBottomNav;

    public BuySuccessParam _buySuccessParam;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // A null param keeps the earlier _buySuccessParam on the shared instance; OnShow reads it
        // without a null check, so one must have been set.
        if (param != null)
        {
            _buySuccessParam = (BuySuccessParam)param;
        }

        LoadPrefab("DlgWKBuySuccess", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var related_Objs = m_Dlg.relatedGameObject;
        m_Cmp["Title"] = related_Objs[0].GetComponent<UIText>();
        m_Cmp["Content"] = related_Objs[1].GetComponent<UIText>();
        m_Cmp["Head"] = related_Objs[2].GetComponent<UIImage>();
        m_Cmp["Svga"] = related_Objs[3].GetComponent<SvgaComponent>();
        m_Cmp["Icon"] = related_Objs[4].GetComponent<UIImage>();
        m_Cmp["HeadMask"] = related_Objs[5];

        SetEvent(E_Component.Button, 1, OnConfirm);
        SetEvent(E_Component.Button, 2, OnConfirm);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        base.OnShow();

        if (_buySuccessParam.isShowAvatar)
        {
            // HeadMask and Icon are toggled as a pair, so only one of the two layouts is visible.
            m_Cmp["HeadMask"].SetActive(true);
            m_Cmp["Icon"].GetComponent<UIImage>().gameObject.SetActive(false);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(_buySuccessParam.avatar, m_Cmp["Head"].GetComponent<UIImage>());
            m_Cmp["Svga"].GetComponent<SvgaComponent>().PlaySvga(_buySuccessParam.iconUrl);
        }
        else
        {
            m_Cmp["HeadMask"].SetActive(false);
            m_Cmp["Icon"].GetComponent<UIImage>().gameObject.SetActive(true);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(_buySuccessParam.iconUrl, m_Cmp["Icon"].GetComponent<UIImage>());
        }
        // Both flags are checked in turn, so when isGive and isBuyMoneyPack are both set the
        // money-pack title wins; with neither set, the prefab's title stays.
        if (_buySuccessParam.isGive)
        {
            m_Cmp["Title"].GetComponent<UIText>().SetText("赠送成功");
        }

        if (_buySuccessParam.isBuyMoneyPack)
        {
            m_Cmp["Title"].GetComponent<UIText>().SetText("购买成功");
        }

        m_Cmp["Content"].GetComponent<UIText>().SetText(_buySuccessParam.content);
    }

    private void OnConfirm(int code, object param)
    {
        Close();
    }
}
