/*
 * Draws one level row of the season pass reward track: the level number, the lock look, the bar
 * segments that join it to the rows above and below, and up to three reward slots. OnEnable
 * rebuilds the slot list from the three serialized items, so SetRewardItem depends on the object
 * having been enabled first. Each visible slot is handed to SeasonRewardItem.SetItemData with the
 * row index, its 1-based slot number, its reward and the row's lock state.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonRewardCellItem : MonoBehaviour
{
    [SerializeField]
    private SeasonRewardItem rewardItem1;
    [SerializeField]
    private SeasonRewardItem rewardItem2;
    [SerializeField]
    private SeasonRewardItem rewardItem3;
    [SerializeField]
    private GameObject imgProgressT;
    [SerializeField]
    private GameObject imgProgressGrayT;
    [SerializeField]
    private GameObject imgProgressB;
    [SerializeField]
    private GameObject imgProgressGrayB;
    [SerializeField]
    private GameObject imgLevelGray;
    [SerializeField]
    private UIText textLv;
    [SerializeField]
    private GameObject imgLock;

    /// <summary>
    /// Filled in OnEnable, in the fixed order slot 1, 2, 3, which SetRewardItem indexes by
    /// position.
    /// </summary>
    List<SeasonRewardItem> rewardItemList = new List<SeasonRewardItem>();
    private void OnEnable()
    {
        rewardItemList.Clear();
        rewardItemList.Add(rewardItem1);
        rewardItemList.Add(rewardItem2);
        rewardItemList.Add(rewardItem3);
    }
    public void SetRewardItem(int curLv, int maxLv, int cellIdx, SeasonPassLvReward rewardInfo)
    {
        // cellIdx is 0-based and the shown level is 1-based, so cellIdx 0 is level 1.
        int lv = cellIdx + 1;
        
        // Despite its name this is true for every level above 1, so the upper bar segment is
        // hidden only on level 1.
        bool isFirstCell = lv > 1;
        // A row is locked while the player's level is below it, e.g. curLv 3 and cellIdx 4 give lv
        // 5, which is locked.
        bool isLock = curLv < lv;
        imgProgressT.SetActive(isFirstCell);
        if (isFirstCell) {
            // The gray overlay is only updated when the segment it belongs to is visible.
            imgProgressGrayT.SetActive(isLock);
        }
        // Any level at or past maxLv counts as the last row and gets no lower bar segment.
        bool isLastCell = lv >= maxLv;
        imgProgressB.SetActive(!isLastCell);
        if (!isLastCell) {
            imgProgressGrayB.SetActive(isLock);
        }
        imgLevelGray.SetActive(isLock);
        textLv.text = lv.ToString();
        imgLock.SetActive(isLock);

        int cellCount = rewardInfo.rewards.Count;
        // There are always three slots; slot i is shown only if there are more than i rewards, so
        // 2 rewards show slots 0 and 1, and rewards past the third are never drawn.
        for (int i = 0; i < 3; i++) {
            var rewardItem = rewardItemList[i];
            var isShow = cellCount > i;
            rewardItem.gameObject.SetActive(isShow);
            if (isShow) {
                rewardItem.GetComponent<SeasonRewardItem>().SetItemData(cellIdx, i + 1, rewardInfo.rewards[i], isLock);
            }
        }
    }
}
