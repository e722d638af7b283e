using GameCode.Scripts.Manager;
using UnityEngine;

/// <summary>
/// One game type of the table chooser's lists: its picture, name and new/hot/trial marks. A click
/// reports the game type to the dialog as a click (10) under the control number the list gives it.
/// </summary>
public class ChooseTableItem : MonoBehaviour
{
    public UIImage imgBg;
    public UIText txtName;
    public GameObject objNew;
    public GameObject objHot;
    public GameObject objPreview;
    public UIButton btn;

    private int gameType;
    private int controlID;

    void Awake()
    {
        btn.onClick.AddListener(() => btn.uiMod?.OnEvent((int)UIEventName.UI_BTNCLICK, controlID, gameType));
    }

    public void SetData(WKChooseTable data, int controlID)
    {
        this.controlID = controlID;
        gameType = data.gameType;
        txtName.text = data.name;
        HttpLoad.inst.LoadGif(data.bgUrl, imgBg);
        objNew.SetActive(data.newestType);
        objHot.SetActive(data.hotType);
        objPreview.SetActive(data.preViewType);
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
}
