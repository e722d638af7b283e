/*
 * Shows a single season pass reward: its icon, amount, lock badge and either a claim panel or a
 * glow effect. SetItemData encodes where the reward sits into the button value, sets the visuals,
 * and AddItemEffect replaces any previous effect under effectGot.
 */
using UnityEngine;
using WolfKill;

public class SeasonRewardItem : MonoBehaviour
{
    [SerializeField]
    private GameObject iconObj;
    [SerializeField]
    private UIText numText;
    [SerializeField]
    private GameObject imgLock;
    [SerializeField]
    private GameObject panelGot;
    [SerializeField]
    private GameObject svgaObj;
    [SerializeField]
    private GameObject effectGot;
    [SerializeField]
    private UIButton btnItem;

    public void SetItemData(int cellIdx, int itemIdx, SeasonPassReward reward, bool isLock)
    {
        // Packs slot and row into one number, e.g. slot 2 of row 7 gives 20007; splitting it by
        // 10000 gives both back only while cellIdx stays below 10000.
        btnItem.value = itemIdx * 10000 + cellIdx;
        CommonUIUtils.SetIcon(svgaObj, iconObj, reward.icon);
        numText.text = reward.num.ToString();
        imgLock.SetActive(reward.locked > 0);
        // Both flags need an unlocked row and an unlocked reward; canTake above 0 shows panelGot,
        // canTake below 1 shows the effect instead.
        bool isGot = !isLock && reward.locked < 1 && reward.canTake > 0;
        panelGot.SetActive(isGot);
        bool isShowEffect = !isLock && reward.locked < 1 && reward.canTake < 1;
        AddItemEffect(effectGot.transform, isShowEffect);
    }

    private void AddItemEffect(Transform parentTrans, bool showEffect)
    {
        // The old children are always cleared first, so repeated calls do not stack effects and a
        // false flag leaves the parent empty.
        Utils.ClearChild(parentTrans);
        if (!showEffect) {
            return;
        }
        // The effect template comes from the live DlgWkSeasonPass instance, so that dialog must
        // already exist when an effect is shown.
        var effectObj = GameObject.Instantiate(DlgWkSeasonPass._ins.itemEffectObj);
        effectObj.transform.parent = parentTrans;
        effectObj.transform.localScale = Vector3.one;
        effectObj.transform.localPosition = Vector3.zero;
    }

}
