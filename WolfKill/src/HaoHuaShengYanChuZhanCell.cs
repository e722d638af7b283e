/*
 * Shows one member row of the selection list, with its number, name, avatar and a toggle, or a
 * gray group that takes the toggle's place.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class HaoHuaShengYanChuZhanCell : MonoBehaviour
{
    [SerializeField]
    GameObject normalChuZhanCell;
    [SerializeField]
    UIText textNum;
    [SerializeField]
    UIImage imgHead;
    [SerializeField]
    UIImage imgDi;
    [SerializeField]
    UIText textName;
    [SerializeField]
    GameObject toggleGroup;
    [SerializeField]
    UIToggle toggleSelect;

    [SerializeField]
    GameObject grayGroup;

    public void SetData(int idx, HaoHuaShengYanMemberInfo memberInfo)
    {
        // Odd numbers show the imgDi background, so with one-based numbers rows 1, 3 and 5 get it.
        imgDi.gameObject.SetActive(idx % 2 == 1);
        // The toggle's value holds the member's uid.
        toggleSelect.value = memberInfo.uid;
        textNum.SetText(idx.ToString());
        if (string.IsNullOrEmpty(memberInfo.name))
        {
            textName.SetText("--");
        }
        else
        {
            textName.SetText(memberInfo.name);
        }
        HttpLoad.inst.LoadGif(memberInfo.avatar, imgHead);
        // Every refill clears the toggle and returns the row to the normal state, so a reused row
        // keeps neither an old selection nor a gray state.
        toggleSelect.isOn = false;
        SetCellNormal();
    }

    public void SetCellNormal()
    {
        toggleGroup.SetActive(true);
        grayGroup.SetActive(false);
    }

    public void SetCellGray()
    {
        toggleGroup.SetActive(false);
        grayGroup.SetActive(true);
    }

}
