/*
 * Wraps one rank tab button. SetActive shows its child named Text, disables clicking on the
 * selected tab, and dims unselected labels to alpha 140 of 255.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTabBtnWrapper
{
    private readonly UIButton _UIBtn;
    private readonly UIText _Text;
    private readonly GameObject _SelectObj;
    
    public RankTabBtnWrapper(GameObject go,bool defaultActive = false)
    {
        _UIBtn = go.GetComponent<UIButton>();
        _Text = go.GetComponent<UIText>();
        _SelectObj = go.transform.Find("Text").gameObject;
    }

    public void SetActive(bool active)
    {
        _SelectObj.SetActive(active);
        _UIBtn.interactable = !active;
        _Text.color = active ? Color.white : new Color32(255, 255, 255, 140);
    }
}
