/*
 * Fills one announcement row from an AnnounceCellData entry, stamps the entry's index onto the
 * row's buttons so click handlers can tell rows apart, then writes the row's measured height back
 * into the entry's cellSize.
 */
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using NimUtility;
using UnityEngine;
using UnityEngine.UI;

public class AnnouncementCellView : EnhancedScrollerCellView
{
    public void SetData(AnnounceCellData cellData)
    {
        UIItem item = relatedGameObject[1].GetComponent<UIItem>();
        relatedGameObject[1].GetComponent<UIButton>().value = cellData.index;
        UIText duration = item.relatedGameObject[0].GetComponent<UIText>();
        string date = DateTimeConvert.ToSelrevioMsgTimeStrFromSecTimestamp(cellData.annouceItemData.publish_time_int, true);
        duration.SetText(date);
        item.relatedGameObject[1].GetComponent<UITextMeshPro>().SetText(cellData.annouceItemData.title);
        UITextMeshPro content = item.relatedGameObject[2].GetComponent<UITextMeshPro>();
        // Bodies longer than 60 characters are cut to their first 57 plus "...", so a
        // 100-character body shows as exactly 60; a null or empty body gets a single space.
        if (cellData.annouceItemData.content_all != null && cellData.annouceItemData.content_all.Length > 60)
        {
            content.SetText(cellData.annouceItemData.content_all.Substring(0, 57) + "...");
        }
        else
        {
            if (!string.IsNullOrEmpty(cellData.annouceItemData.content_all))
            {
                content.SetText(cellData.annouceItemData.content_all);
            }
            else
            {
                content.SetText(" ");
            }
        }
        item.relatedGameObject[3].GetComponent<UIButton>().value = cellData.index;
        item.relatedGameObject[4].GetComponent<UIButton>().value = cellData.index;
        // Flushes pending canvas layout so the height read next reflects the text just set.
        Canvas.ForceUpdateCanvases();
        
        cellData.cellSize = gameObject.transform.rectTransform().rect.height;
    }
}
