/*
 * Fills the deluxe-room star grade description panel each time it is enabled. Title and
 * description texts are static strings resolved through WkStrHelper, and type 1 swaps in the tip
 * variant of the first description. The rule table is rebuilt from scratch: existing children of
 * panelContent are removed, and one cell per starRuleList row is cloned from alternating dark and
 * light templates. The layout is then rebuilt so the content size matches the new cells.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class WkDeluxeStarGradeDesc : MonoBehaviour
{

	public UIText title;

    public UIText firstTitle;
    public UIText firstDesc;
    public UIText secondTitle;
    public UIText secondDesc;

    public Transform contentTrans;
    public GameObject cellDarkItem;
    public GameObject cellLightItem;

    public Transform panelContent;
    public UIText bottomDesc;
    public int type;



    /// <summary>
    /// Static readonly fields are resolved once, when the class is first used, and are not fetched
    /// again on later enables.
    /// </summary>
    private static readonly string txtTitle = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeDescTitle);
    private static readonly string txtTitle1 = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeDescTitle1);
    private static readonly string txtTitle2 = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeDescTitle2);
    private static readonly string txtDesc1 = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeDesc1);
    private static readonly string txtDesc1_1 = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeDesc1_Tip);
    private static readonly string txtDesc2 = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeDesc2);
    private static readonly string txtBot = WkStrHelper.GetSafeStr((int)eTxtStrID.DeluxeRoom_GradeBot);

    /// <summary>
    /// Each row is a pair, with the grade text in slot 0 and its paired Intergration text in slot
    /// 1, read in that order by CreateOnePanelCell.
    /// </summary>
    private static readonly List<List<string>> starRuleList = new List<List<string>>
    {
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_0), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_0)},
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_1), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_1) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_2), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_2) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_3), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_3) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_4), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_4) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_5), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_5) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_6), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_6) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_7), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_7) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_8), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_8) },
        new List<string>{WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_StarGrade_9), WkStrHelper.GetSafeStr((int)eTxtStrID.Delexe_Intergration_9) }
    };


    private void OnEnable()
    {
        // Only the title is null-checked. The other text fields are used directly.
        if (title != null)
        {
            title.SetText(txtTitle);
        }

        firstTitle.SetText(txtTitle1);
       if(type == 1)
            firstDesc.SetText(txtDesc1_1);
        else
        firstDesc.SetText(txtDesc1);

        secondTitle.SetText(txtTitle2);
        secondDesc.SetText(txtDesc2);
        bottomDesc.SetText(txtBot);

        // Old cells are cleared first so that repeated enabling does not stack duplicate rows.
        Utils.ClearChild(panelContent);

        for (int i = 0; i < starRuleList.Count; i++)
        {
            CreateOnePanelCell(i);
        }
        // Forces layout now so that contentTrans is sized to the new cells straight away.
        CommonUIUtils.ForceRebuildLayoutImmediate(contentTrans);
    }

    private void CreateOnePanelCell(int idx)
    {
        List<string> txtList = starRuleList[idx];

        // Even indexes use the dark template and odd ones the light template, so rows 0, 2 and 4
        // are dark.
        GameObject mGo = (idx % 2 == 0) ?
            cellDarkItem :  //深底色
            cellLightItem;  //浅底色

        GameObject cell = GameObject.Instantiate<GameObject>(mGo, panelContent);
        // Each clone is activated explicitly, whatever the template's active state.
        cell.SetActive(true);
        GameObject[] m_Lists = cell.GetComponent<UIItem>().relatedGameObject;

        // The first two relatedGameObject slots of each cell receive the grade text and its paired
        // text.
        for (int i = 0; i < 2; i++)
        {
            m_Lists[i].gameObject.GetComponent<UIText>().SetText(txtList[i]);
        }
    }
}
