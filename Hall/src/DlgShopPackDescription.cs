/*
 * Shows a pack's picture and text in a small dialog that is closed by either of its two buttons.
 * Open takes the data and pushes the dialog's name on the UI stack. OnShow fills the text and,
 * once the picture has loaded, scales it to a width of 260. OnConfirm closes the dialog and
 * restores the previous top name.
 */
using System;
using GameCode.Scripts.Manager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DlgShopPackDescriptionData
{
    public string icon;
    public string content;
}

public class DlgShopPackDescription : DlgBase
{
    public static DlgShopPackDescription _ins = new DlgShopPackDescription();
    private UIMod Mod => m_Dlg;
    /// <summary>
    /// Named components are cached here by OnInit and read back in OnShow.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, object> Cmp => m_Cmp;
    private DlgShopPackDescriptionData _dlgShopPackDescriptionData;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _dlgShopPackDescriptionData = (DlgShopPackDescriptionData)param;
        }

        LoadPrefab("DlgShopPackDescription", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] _children = Mod.relatedGameObject;
        Cmp["Icon"] = _children[0].GetComponent<UIImage>();
        Cmp["Content"] = _children[1].GetComponent<UIText>();
        SetEvent(10, 1, OnConfirm);
        SetEvent(10, 2, OnConfirm);
    }

    public override void OnShow()
    {
        base.OnShow();
        var icon = Cmp["Icon"].Get<UIImage>();
        var contentSizeFilter = icon.GetComponent<ContentSizeFitter>();
        // The sizing runs in the load callback, so it uses the size after the image has arrived.
        HttpLoad.inst.LoadGif(_dlgShopPackDescriptionData.icon, icon, () =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(icon.rectTransform);
            LayoutGroup[] groupComponents = icon.rectTransform.GetComponentsInChildren<LayoutGroup>();
            if (groupComponents != null)
            {
                for (var i = 0; i < groupComponents.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(icon.rectTransform);
                }
            }

            Debugger.Log("SetPackItemDetailData===:" + icon.rectTransform.sizeDelta.ToString());
            // Setting both fit modes to Unconstrained stops the ContentSizeFitter from overwriting
            // the size set below.
            contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            contentSizeFilter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            // Keeps the aspect ratio at a width of 260. For example, 520 by 300 gives a height of
            // 150. A zero width would divide by zero.
            var height =
                (icon.rectTransform.sizeDelta.y / icon.rectTransform.sizeDelta.x) * 260;
            icon.rectTransform.sizeDelta = new Vector2(260, height);
        });
        Cmp["Content"].Get<UIText>()
            .SetText(_dlgShopPackDescriptionData.content);
    }
    
    /// <summary>
    /// Both buttons route here.
    /// </summary>
    private void OnConfirm(int a, object b)
    {
        Close();
        if (UINameStack.Count>0&&UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object param)
    {
        if (TopUIName == mz_Name)
        {
            OnConfirm(0, null);
        }
    }
}
