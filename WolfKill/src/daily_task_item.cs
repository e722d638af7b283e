/*
 * Renders one daily task row. taskStatus 0, 1 or 2 selects whether the in-progress marker, the
 * claim button or the claimed marker is shown, and any other value hides all three. Reward icons
 * are rebuilt on every call by destroying group's children and cloning the reward template per
 * goodsSet entry. The claim button carries taskId in its value, which lets ResetRewardBtn switch
 * only the matching row to claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Google.Protobuf;

public class daily_task_item : MonoBehaviour
{
    public UIText desText;
    public Transform group;
    public daily_task_reward_Item daily_task_reward_Item;
    public UIButton getBtn;
    public GameObject progressIng;
    public GameObject geted;
    public UIText progress;

    public void SetData(DailyTask_UserTask data)
    {
        getBtn.value = data.taskId;
        desText.text = data.taskDesc;
        //进行中
        progressIng.SetActive(data.taskStatus == 0);
        //领取
        getBtn.gameObject.SetActive(data.taskStatus == 1);
        //已领取
        geted.SetActive(data.taskStatus == 2);
        
        CommonUIUtils.DestroyChild(group);
        for (int i = 0; i < data.goodsSet.Count; i++)
        {
            var go = Instantiate(daily_task_reward_Item, group);
            go.SetData(data.goodsSet[i].minIcon, data.goodsSet[i].num.ToString());
        }
        string str;
        // Large totals show a percentage formatted with "F1": current 250 of 2000 gives "(12.5%)".
        // Smaller totals show a count such as "(3/5)".
        if (data.totalProgress >= 1000)
        {
            string frame = CommonUIUtils.SetColor("({0})", "66511A");
            string progress = CommonUIUtils.SetColor(ExtensionLibs.ToCString(data.curProgress * 100f / data.totalProgress, "F1") + "%", "E19029");
            // The frame is already wrapped in its color, so Format places the differently colored
            // progress inside it.
            str = string.Format(frame, progress);
        }
        else
        {
            string frame = CommonUIUtils.SetColor("({0}/{1})", "66511A");
            string progress = CommonUIUtils.SetColor(data.curProgress.ToString(), "E19029");
            str = string.Format(frame, progress, data.totalProgress);
        }
        this.progress.text = str;
        // Run after the clones are added so the group's size matches the new rewards.
        CommonUIUtils.ForceRebuildLayoutImmediate(group);
    }

    public void ResetRewardBtn(int id)
    {
        // Ignores calls for other task ids, so the call can be sent to every row.
        if (getBtn.value != id)
        {
            return;
        }

        progressIng.SetActive(false);
        getBtn.gameObject.SetActive(false);
        geted.SetActive(true);
    }
}
