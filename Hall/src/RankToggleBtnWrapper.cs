/*
 * Wraps a toggle button and its "Select" and "Text" children, so one call switches its selected
 * look.
 */
using UnityEngine;

public class RankToggleBtnWrapper
{
    private readonly UIButton _UIBtn;
    private readonly GameObject _SelectObj;
    private readonly UIText _Text;

    public RankToggleBtnWrapper(GameObject go, bool defaultActive = false)
    {
        _UIBtn = go.GetComponent<UIButton>();
        _SelectObj = go.transform.Find("Select").gameObject;
        _UIBtn.onClick.RemoveAllListeners();

        _Text = go.transform.Find("Text").GetComponent<UIText>();
        SetActive(defaultActive);
    }

    public void SetActive(bool active)
    {
        _SelectObj.SetActive(active);
        // A selected button can't be clicked again, and unselected text is drawn white at alpha
        // 140 of 255.
        _UIBtn.interactable = !active;
        _Text.color = active?Color.white:new Color32(255,255,255,140);
    }
}
