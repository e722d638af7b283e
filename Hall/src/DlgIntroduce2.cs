/*
 * Shows a title and a body rendered through a TextMeshPro-based component, both taken from a list
 * of strings. Open stores the entries and loads the prefab, and OnInit binds the related objects
 * and the close event. OnShow fills the text and forces layout rebuilds, leaving the scroll view's
 * vertical setting as it is.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DlgIntroduce2 : DlgBase
{
    private string title;
    private string content;
    private UIText titleT;
    private UITextMeshPro contentT;
    private UIScrollView _scrollView;
    public static DlgIntroduce2 _ins = new DlgIntroduce2();

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        titleT = m_Dlg.relatedGameObject[0].GetComponent<UIText>();
        contentT = m_Dlg.relatedGameObject[1].GetComponent<UITextMeshPro>();
        _scrollView = m_Dlg.relatedGameObject[2].GetComponent<UIScrollView>();
        SetEvent(10, -1, (a, b) => { Close(); });
    }

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // Entry 0 is the title and entry 1 the body. Missing entries become empty strings, and
            // a null param keeps the earlier text.
            var p = (List<string>)param;
            title = p.Count > 0 ? p[0] : "";
            content = p.Count > 1 ? p[1] : "";
        }
        LoadPrefab("DlgIntroduce2", closeF, trs);
    }

    public override void OnShow()
    {
        base.OnShow();
        titleT.text = title;
        contentT.text = content;
        // The rebuilds run from the text up to the scroll view, so each parent measures a child
        // that has already been resized.
        LayoutRebuilder.ForceRebuildLayoutImmediate(contentT.rectTransform());
        LayoutRebuilder.ForceRebuildLayoutImmediate(contentT.transform.parent.rectTransform());
        LayoutRebuilder.ForceRebuildLayoutImmediate(_scrollView.rectTransform());
    }
}
