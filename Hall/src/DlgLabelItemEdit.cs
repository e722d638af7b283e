/*
 * Lets the user pick game labels, grouped by category, up to a limit set by the server, and then
 * save the chosen set. When the dialog is shown it fetches the label list and builds or reuses one
 * category row per group and one button per label from sample objects. Each button is coloured by
 * its is_true flag. Clicking a button flips that flag and the selected count in place in
 * curLabelData. Confirming sends the selected ids and reports true to the caller's callback, while
 * going back reports false with the local count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;
using Selrevio.Proto;

public class DlgLabelItemEdit : DlgBase
{
    /// <summary>
    /// Single shared instance through which other screens open this dialog.
    /// </summary>
    public static DlgLabelItemEdit _ins = new DlgLabelItemEdit();
    private double _cacheSize;
    /// <summary>
    /// Latest server response; selection clicks change it in place, so until saving it is the only
    /// record of what is selected.
    /// </summary>
    private GameLabelListResponse curLabelData;
    public UIText countText;
    public RectTransform container;
    public GameObject suitSampleObj;
    public GameObject subLabelSampleObj;
    /// <summary>
    /// Pooled category rows kept across refreshes; rows beyond the current list are hidden, not
    /// destroyed.
    /// </summary>
    private List<UIItem> suitObjList;
    /// <summary>
    /// Label buttons per category, indexed like suitObjList, so allLabelList[i][j] matches
    /// list[i].label_list[j].
    /// </summary>
    private List<List<UIItem>> allLabelList;
    
    private LabelItemEditInfo _itemEditInfo;
    
    private Color labelBgNormalColor = new Color32(238,239,246, 255);
    private Color labelBgSelectColor = new Color32(255, 102, 146, 255);
    private Color labelTextNormalColor = new Color32(49, 49, 52, 255);
    private Color labelTextSelectColor = new Color32(255, 255, 255, 255);
    private Color labelImageColor = new Color32(247, 247, 252, 255);
    
    public override void OnInit(GameObject Go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        
        countText = relatedGameObject[0].GetComponent<UIText>();
        container = relatedGameObject[1].GetComponent<RectTransform>();
        suitSampleObj = relatedGameObject[2];
        // The label button template lives inside the category template, at its related object
        // index 2.
        subLabelSampleObj = suitSampleObj.GetComponent<UIItem>().relatedGameObject[2];
        if (suitObjList != null && suitObjList.Count > 0)
        {
            for (int i = 0; i < suitObjList.Count; i++)
            {
                Object.Destroy(suitObjList[i]);
            }

            suitObjList.Clear();
        }

        // Fresh pools for this init; UpdatePage fills them lazily.
        suitObjList = new List<UIItem>();
        allLabelList = new List<List<UIItem>>();
        
        // Event 2 goes back without saving; event 100 saves the selection.
        SetEvent(10, 2, GoBack);
        SetEvent(10, 100, EnsureClick);
    }

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgLabelItemEdit", closeF, trs);
        // param must be a LabelItemEditInfo or this cast throws; GoBack and EnsureClick both use
        // its callback.
        _itemEditInfo = (LabelItemEditInfo)param;
        // 记录当前屏幕的状态
        UINameStack.Push(mz_Name);
        // 记录页面打开，需要返回时关闭
        TopUIName = UINameStack.Peek();
    }
    
    public override void OnShow()
    {
        base.OnShow();
        // The page is filled only after the label list arrives, so curLabelData stays null until
        // then; SwitchTargetLabel and GoBack check for that.
        TW_MyMod.Inst.GetGameLabelList(delegate(GameLabelListResponse response)
        {
            curLabelData = response;
            UpdatePage();
        });
    }

    private void UpdatePage()
    {
        // Shows selected count over limit, for example "(3/5)".
        countText.SetText($"({curLabelData.label_num}/{curLabelData.label_total_num})");
        for (int i = 0; i < curLabelData.list.Count; i++)
        {
            // A new row is made only when there are more categories than pooled rows; otherwise an
            // existing row is reused.
            if (suitObjList.Count <= i)
            {
                GameObject tmpObj = Object.Instantiate(suitSampleObj);
                tmpObj.transform.SetParent(container, false);
                tmpObj.SetActive(true);
                tmpObj.transform.localScale = Vector3.one;
                UIItem tmpItem = tmpObj.GetComponent<UIItem>();
                suitObjList.Add(tmpItem);
            }
            suitObjList[i].gameObject.SetActive(true);
            UIImage iconImg = suitObjList[i].relatedGameObject[0].GetComponent<UIImage>();
            HttpLoad.inst.LoadGif(curLabelData.list[i].label_type_icon, iconImg, () =>
            {
                // The icon tint is applied only after the gif has loaded.
                iconImg.color = labelImageColor;
            }); 
            suitObjList[i].relatedGameObject[1].GetComponent<UIText>().text = curLabelData.list[i].label_type_name;
            RectTransform subTransform = suitObjList[i].relatedGameObject[3].GetComponent<RectTransform>();
            if (allLabelList.Count <= i)
            {
                List<UIItem> tmpLabelItemList = new List<UIItem>();
                allLabelList.Add(tmpLabelItemList);
            }
            for (int j = 0; j < curLabelData.list[i].label_list.Count; j++)
            {
                if (allLabelList[i].Count <= j)
                {
                    GameObject tmpObj = Object.Instantiate(subLabelSampleObj);
                    tmpObj.transform.SetParent(subTransform, false);
                    tmpObj.SetActive(true);
                    allLabelList[i].Add(tmpObj.GetComponent<UIItem>());
                }
                allLabelList[i][j].gameObject.SetActive(true);

                // is_true == 1 means selected; any other value gets the normal colours.
                allLabelList[i][j].relatedGameObject[0].GetComponent<UIImage>().color = curLabelData.list[i].label_list[j].is_true == 1 ? labelBgSelectColor : labelBgNormalColor;
                allLabelList[i][j].relatedGameObject[1].GetComponent<UIText>().color = curLabelData.list[i].label_list[j].is_true == 1 ? labelTextSelectColor : labelTextNormalColor;
                
                allLabelList[i][j].relatedGameObject[1].GetComponent<UIText>().SetText(curLabelData.list[i].label_list[j].label_name);
                // Per-iteration copies, so each listener captures its own indices instead of the
                // shared loop variables.
                int suitId = i;
                int subId = j;
                // Reused buttons keep their old listeners, so clearing first stops one click from
                // toggling several times.
                allLabelList[i][j].relatedGameObject[0].GetComponent<UIButton>().onClick.RemoveAllListeners();
                allLabelList[i][j].relatedGameObject[0].GetComponent<UIButton>().onClick.AddListener(() =>
                {
                    SwitchTargetLabel(suitId, subId);
                });
                // After the last label of a category, surplus pooled buttons are hidden; for
                // example, 6 pooled buttons and 4 labels hides indices 4 and 5.
                if (j == curLabelData.list[i].label_list.Count - 1 && allLabelList[i].Count > curLabelData.list[i].label_list.Count)
                {
                    for (int k = j + 1; k < allLabelList[i].Count; k++)
                    {
                        allLabelList[i][k].gameObject.SetActive(false);
                    }
                }
            }
            
            // Surplus category rows are trimmed the same way after the last category, and that
            // row's label area is re-laid out.
            if (i == curLabelData.list.Count - 1)
            {
                if (suitObjList.Count > curLabelData.list.Count)
                {
                    for (int j = i + 1; j < suitObjList.Count; j++)
                    {
                        suitObjList[j].gameObject.SetActive(false);
                    }
                }
                LayoutRebuilder.ForceRebuildLayoutImmediate(subTransform);
            }
        }
        // The whole container is rebuilt after all rows are set, so its size matches the new
        // content.
        LayoutRebuilder.ForceRebuildLayoutImmediate(container);
    }

    private void SwitchTargetLabel(int id1, int id2)
    {
        if (curLabelData == null) return;
        // Selecting is refused with a toast once the count reaches the limit; deselecting is
        // always allowed.
        if (curLabelData.list[id1].label_list[id2].is_true == 0)
        {
            if (curLabelData.label_num == curLabelData.label_total_num)
            {
                UIHallUtils.ShowToast($"最多只能添加{curLabelData.label_total_num}个标签");
                return;
            }

            curLabelData.label_num++;
        }
        else
        {
            curLabelData.label_num--;
        }
        countText.SetText($"({curLabelData.label_num}/{curLabelData.label_total_num})");

        // The flag flips only after the limit check, so a refused selection leaves it and the
        // colours unchanged.
        curLabelData.list[id1].label_list[id2].is_true =
            curLabelData.list[id1].label_list[id2].is_true == 1 ? 0 : 1;
        
        allLabelList[id1][id2].relatedGameObject[0].GetComponent<UIImage>().color = curLabelData.list[id1].label_list[id2].is_true == 1 ? labelBgSelectColor : labelBgNormalColor;
        allLabelList[id1][id2].relatedGameObject[1].GetComponent<UIText>().color = curLabelData.list[id1].label_list[id2].is_true == 1 ? labelTextSelectColor : labelTextNormalColor;
    }
    
    private void GoBack(int a, object b)
    {
        // The stack is popped only when this dialog is on top, and TopUIName then moves to the new
        // top.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        if (curLabelData != null)
        {
            // false tells the caller nothing was saved; the count may include toggles that were
            // never sent.
            _itemEditInfo.callback?.Invoke(false, curLabelData.label_num);
        }
        Close();
    }
    
    public override void NativeBackBtnEvent(object b)
    {
        // The native back button acts only when this dialog is the topmost recorded screen.
        if (TopUIName == mz_Name)
        {
            GoBack(0, null);
        }
    }

    private async void EnsureClick(int arg1, object arg2)
    {
        // At least one label must be selected before saving.
        if (curLabelData.label_num <= 0)
        {
            UIHallUtils.ShowToast($"未选择标签，至少选择一个");
             return;
        }
        // Selected ids 3 and 7 give "3,7,", with a trailing comma.
        string selectStr = "";
        for (int i = 0; i < curLabelData.list.Count; i++)
        {
            for (int j = 0; j < curLabelData.list[i].label_list.Count; j++)
            {
                if (curLabelData.list[i].label_list[j].is_true == 1)
                {
                    selectStr += $"{curLabelData.list[i].label_list[j].id},";
                }
            }
        }
        
        // On failure the dialog stays open and shows the server's reason, so the user can try
        // again.
        TW_MyMod.Inst.SaveGameLabel(selectStr, delegate(bool issuccess, string reason)
        {
            if (issuccess)
            {
                _itemEditInfo.callback?.Invoke(true, curLabelData.label_num);
                Close();
            }
            else
            {
                UIHallUtils.ShowToast(reason);
            }
        });
    }
}
