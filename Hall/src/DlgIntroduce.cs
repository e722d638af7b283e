/*
 * Displays a title and a scrollable body taken from a list of strings. Open stores the strings and
 * loads the prefab, and OnInit binds the three related objects and the close event. OnShow writes
 * the text and rebuilds layouts from the text outward. It then turns on vertical scrolling only
 * when the content is taller than the visible area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DlgIntroduce : DlgBase
{
    private string title;
    private string content;
    private UIText titleT;
    private UIText contentT;
    private UIScrollView _scrollView;
    public static DlgIntroduce _ins = new DlgIntroduce();

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        titleT = m_Dlg.relatedGameObject[0].GetComponent<UIText>();
        contentT = m_Dlg.relatedGameObject[1].GetComponent<UIText>();
        _scrollView = m_Dlg.relatedGameObject[2].GetComponent<UIScrollView>();
        SetEvent(10, -1, (a, b) => { Close(); });
    }

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // Entry 0 is the title and entry 1 the body. A missing entry becomes an empty string,
            // and a null param keeps the previous values.
            var p = (List<string>)param;
            title = p.Count > 0 ? p[0] : "";
            content = p.Count > 1 ? p[1] : "";
        }
        LoadPrefab("DlgIntroduce", closeF, trs);
    }

    public override void OnShow()
    {
        base.OnShow();
        titleT.text = title;
        contentT.text = content;
        // Rebuilding from inner to outer gives the viewport its final size before the height
        // comparison below.
        LayoutRebuilder.ForceRebuildLayoutImmediate(contentT.rectTransform());
        RectTransform viewport = contentT.transform.parent.rectTransform();
        LayoutRebuilder.ForceRebuildLayoutImmediate(viewport);
        LayoutRebuilder.ForceRebuildLayoutImmediate(_scrollView.rectTransform());
        // For example, a content height of 800 inside a 600-high area turns scrolling on, while
        // 500 leaves it off.
        _scrollView.vertical = viewport.sizeDelta.y > viewport.parent.rectTransform().rect.height;
    }
}
