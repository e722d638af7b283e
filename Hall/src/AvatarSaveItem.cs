using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slot of the saved looks list (DlgAvatar's save page). Slot 0 saves the current look and shows
/// how many are saved; the others show a saved look's picture, whether it is the look worn now, and
/// whether it is the one picked (DlgAvatar.saveIndex).
/// </summary>
public class AvatarSaveItem : MonoBehaviour
{
    public Image icon;                                      //形象截图
    public GameObject addRoot;                              //保存当前形象
    public UIText countText;                                //已保存数量
    public GameObject infoRoot;                             //已保存的形象
    public GameObject curMark;                              //当前穿着
    public GameObject selected;                             //选中
    public UIButton btn;

    int index = -1;

    /// <summary>Slot 0: saves the current look; saveCount looks are saved.</summary>
    public void SetInfo(int saveCount)
    {
        index = -1;
        addRoot.SetActive(true);
        infoRoot.SetActive(false);
        countText.SetText(saveCount.ToString());
    }

    /// <summary>A saved look at index of the list; isCur when it is worn now.</summary>
    public void SetInfo(SaveAvatarData data, int index, bool isCur)
    {
        this.index = index;
        if (btn != null) btn.value = index;
        addRoot.SetActive(false);
        infoRoot.SetActive(true);
        curMark.SetActive(isCur);
        SetSelected();
    }

    /// <summary>Marks the slot when its look is the one picked.</summary>
    public void SetSelected()
    {
        selected.SetActive(index >= 0 && index == DlgAvatar._ins.saveIndex);
    }
}
