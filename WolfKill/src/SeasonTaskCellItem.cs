/*
 * Renders one daily task row: the description, a "(current/total)" progress text, the button
 * matching the task status and an icon for each reward. SetTaskItem fills the row, lets
 * SetBtnStatus pick the button, tags all three buttons with the row index so a click can be traced
 * back to its task, and rebuilds the reward icons from a template.
 */
using UnityEngine;

public class SeasonTaskCellItem : MonoBehaviour
{
    [SerializeField]
    private UIText textDesc;
    [SerializeField]
    private UIText textProgress;
    [SerializeField]
    private Transform groupRewardTrans;
    [SerializeField]
    private UIButton btnGet;
    [SerializeField]
    private UIButton btnTask;
    [SerializeField]
    private UIButton btnGot;
    [SerializeField]
    private WkCommonRewardItem rewardItem;

    public void SetTaskItem(int itemIdx, DailyTask_UserTask taskInfo)
    {
        textDesc.SetText(taskInfo.taskDesc);
        int currentValue = taskInfo.curProgress;
        int maxValue = taskInfo.totalProgress;
        textProgress.SetText($"（{currentValue}/{maxValue}）");
        // Progress is shown only for status 0, the same status that shows btnTask.
        textProgress.gameObject.SetActive(taskInfo.taskStatus == 0);
        SetBtnStatus(taskInfo);
        btnGet.value = itemIdx;
        btnTask.value = itemIdx;
        btnGot.value = itemIdx;
        // 奖励物品
        Utils.ClearChild(groupRewardTrans);
        // Children are cleared first so a reused row does not keep the previous task's rewards;
        // one copy of rewardItem is made per goodsSet entry.
        for (int i = 0; i < taskInfo.goodsSet.Count; i++)
        {
            var item = GameObject.Instantiate(rewardItem, groupRewardTrans).GetComponent<WkCommonRewardItem>();
            var goodsInfo = taskInfo.goodsSet[i];
            item.SetData(goodsInfo.icon, goodsInfo.num, true);
        }
    }

    public void SetBtnStatus(DailyTask_UserTask taskInfo)
    {
        // Status 0 shows btnTask, 1 btnGet and 2 btnGot; any other value hides all three.
        int btnStatus = taskInfo.taskStatus;
        btnGet.gameObject.SetActive(btnStatus == 1);
        btnTask.gameObject.SetActive(btnStatus == 0);
        btnGot.gameObject.SetActive(btnStatus == 2);
    }
}
