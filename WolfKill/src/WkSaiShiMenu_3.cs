/*
 * Three-tab menu that shows up to three stages, labels them and locks those not yet reached.
 * OnEnable gathers the serialized tab parts into parallel lists indexed 0 to 2, and the SetData
 * methods and SelectToggle index those lists, so they rely on OnEnable having run. Each slot's
 * group is the toggle's parent object, hidden when there is no data for it; a locked slot has its
 * toggle made non-interactable and its tip button shown.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class WkSaiShiMenu_3 : MonoBehaviour
{
    public GameObject midToggleObj;
    public UIToggleGroup toggleGroup;
    public UIToggle toggle1;
    public UIText textNormal1;
    public UIText textSelect1;
    public GameObject imgRed1;
    public UIButton btnTips1;//没解锁的按钮提示

    public UIToggle toggle2;
    public UIText textNormal2;
    public UIText textSelect2;
    public GameObject imgRed2;
    public UIButton btnTips2;//没解锁的按钮提示

    public UIToggle toggle3;
    public UIText textNormal3;
    public UIText textSelect3;
    public GameObject imgRed3;
    public UIButton btnTips3;//没解锁的按钮提示
    private List<GameObject> groupList = new List<GameObject>();

    private List<UIToggle> toggleList = new List<UIToggle>();
    private List<UIText> txtNormalList = new List<UIText>();
    private List<UIText> txtSelectList = new List<UIText>();
    private List<UIButton> btnTipsList = new List<UIButton>();

    public void OnEnable()
    {
        // Clearing before adding keeps each list at exactly three entries across repeated enables.
        groupList.Clear();
        toggleList.Clear();
        txtNormalList.Clear();
        txtSelectList.Clear();
        btnTipsList.Clear();
        groupList.Add(toggle1.transform.parent.gameObject);
        groupList.Add(toggle2.transform.parent.gameObject);
        groupList.Add(toggle3.transform.parent.gameObject);

        toggleList.Add(toggle1);
        toggleList.Add(toggle2);
        toggleList.Add(toggle3);

        txtNormalList.Add(textNormal1);
        txtNormalList.Add(textNormal2);
        txtNormalList.Add(textNormal3);

        txtSelectList.Add(textSelect1);
        txtSelectList.Add(textSelect2);
        txtSelectList.Add(textSelect3);

        btnTipsList.Add(btnTips1);
        btnTipsList.Add(btnTips2);
        btnTipsList.Add(btnTips3);
    }

    private void OnDisable()
    {
        // OnEnable rebuilds all five lists, so whatever is cleared here is refilled on the next
        // enable.
        groupList.Clear();
        txtNormalList.Clear();
        txtSelectList.Clear();

    }

    public void SelectToggle(int idx)
    {
        // isOn is set directly on the toggle as well as through the group.
        toggleList[idx].isOn = true;
        toggleGroup.SelectToggle(idx);
    }

    public void SetMenuData_Score(List<SaiShi_MatchScheduleList> scheduleList,int curStep=999)
    {
        // Null or empty input returns early and leaves the tabs as they were.
        if(scheduleList==null|| scheduleList.Count==0)
        {
            return;
        }
        int mcount = scheduleList.Count;
        // Only the first three schedules are used; slots past the list length are hidden.
        for (int i = 0; i < 3; i++)
        {
           if(i<mcount)
            {
                groupList[i].SetActive(true);
                string name = scheduleList[i].name;
                txtNormalList[i].SetText(name);
                txtSelectList[i].SetText(name);
                // A slot unlocks when its index is below curStep, e.g. curStep 2 opens slots 0 and
                // 1 and locks slot 2; the default 999 opens all.
                bool unlock = curStep > i;
                toggleList[i].interactable = unlock;
                btnTipsList[i].gameObject.SetActive(!unlock);
            }
           else
            {
                groupList[i].SetActive(false);
            }
        }
        CommonUIUtils.ForceRebuildLayoutImmediate(midToggleObj.transform);
    }

    public void SetData_HaoHuaSY_MenuStates(int curStep)
    {
        //顺序：海选->钻石赛->总决赛
        List<int> txtIdList = new List<int>();
        txtIdList.Add(10191068); //海选
        txtIdList.Add(10191069);//钻石赛
        txtIdList.Add(10191070);//总决赛
        // All three slots are always shown here, with fixed labels in the order listed above.
        for (int i = 0; i < 3; i++)
        {
            bool unlock = curStep > i;
            string tmpName = WkStrHelper.GetSafeStr(txtIdList[i]);
            txtNormalList[i].SetText(tmpName);
            txtSelectList[i].SetText(tmpName);

            toggleList[i].interactable = unlock;
            btnTipsList[i].gameObject.SetActive(!unlock);

            groupList[i].SetActive(true);
        }
    }

    public void SetData_Honor(List<SaiShiHonorData> honorData)
    {
        int mcount = honorData.Count;
        for (int i = 0; i < 3; i++)
        {
            bool active = mcount > i;
            groupList[i].SetActive(active);
            if (active)
            {
                var name = honorData[i].matchName;
                txtNormalList[i].SetText(name);
                txtSelectList[i].SetText(name);
                // unlock equals active here, so every shown honor slot is interactable and no tip
                // button appears.
                bool unlock = mcount > i;
                toggleList[i].interactable = unlock;
                toggleList[i].gameObject.SetActive(unlock);
                btnTipsList[i].gameObject.SetActive(false);
            }
        }
    }
}
