/*
 * Fills one system message cell from SysMsgCellData and writes the cell's measured height back
 * into cellData.cellSize, so the list can size that row.
 */
using UnityEngine;
using NimUtility;
public class SysMessageCellView : MonoBehaviour
{
    public GameObject[] relatedGameObject;

    public void SetData(SysMsgCellData cellData)
    {
        // The button's value stores the cell index so a click can identify which message it came
        // from.
        relatedGameObject[0].GetComponent<UIButton>().value = cellData.index;
        relatedGameObject[1].GetComponent<UIText>().SetText(DateTimeConvert.ToSelrevioMsgTimeStrFromStandardTimeStr(cellData.sysMsgItemData.created_at, true));
        relatedGameObject[2].GetComponent<UITextMeshPro>().SetText(cellData.sysMsgItemData.content);
        
        UIText linkText = relatedGameObject[3].GetComponent<UIText>();

        // Link text shows only when the link is non-empty, and displays link_text rather than the
        // link.
        if (!string.IsNullOrEmpty(cellData.sysMsgItemData.link))
        {
            linkText.gameObject.SetActive(true);
            linkText.SetText(cellData.sysMsgItemData.link_text);
        }
        else
        {
            linkText.gameObject.SetActive(false);
        }
        
        // Forces layout so the rect height below reflects the new text.
        Canvas.ForceUpdateCanvases();
        cellData.cellSize = transform.rectTransform().rect.height;
    }
}
