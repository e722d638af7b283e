/*
 * Fills one reward row: a title plus a grid of WkCommonRewardItem clones made from cellTemplate,
 * one per reward. The three SetData variants share the same steps: clear old children, clone and
 * style each item, then force a layout rebuild so the content is sized at once. SetData_LWS and
 * SetData_HHSY also build the title from a rank range through GetRankTitle and pick the grid's
 * column count, and SetData_HHSY adds a tag image.
 */
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class WKSaiShiCommonRewardCell : MonoBehaviour
{
    [SerializeField] private UIText txtTitle;
    [SerializeField] private Transform rewardContent;
    [SerializeField] private GameObject cellTemplate;

    /// <summary>
    /// Looked up once per component instance when it is created; GetRankTitle picks among these.
    /// </summary>
    private readonly string kStrRank1 = WkStrHelper.GetSafeStr(10191035);
    private readonly string kStrRank2 = WkStrHelper.GetSafeStr(10191036);
    private readonly string kStrRank3 = WkStrHelper.GetSafeStr(10191044);
    private readonly string kStrRankOther1 = WkStrHelper.GetSafeStr(10191057);
    private readonly string kStrRankOther2 = WkStrHelper.GetSafeStr(10191058);

    public void SetData_JBS(int rewardTabIdx, int rewardListIdx, JinBiaoSai_HomeRewardsList data)
    {
        txtTitle.SetText(data.title);
        // Clearing first lets the same cell be refilled without stacking rewards from earlier
        // data; this variant leaves the grid's column count as it was.
        Utils.ClearChild(rewardContent);
        for (int i = 0; i < data.rewards.Count; i++)
        {
            WkCommonRewardItem wkCommonRewardItem = Instantiate(cellTemplate, rewardContent).GetComponent<WkCommonRewardItem>();
            WKCommonRewardData cellData = data.rewards[i];
            wkCommonRewardItem.SetData(cellData, true);
            wkCommonRewardItem.SetNumFontSize(32);
            wkCommonRewardItem.SetLocalImageDi("item_di_jbs");
        }
        CommonUIUtils.ForceRebuildLayoutImmediate(rewardContent);
    }

    public void SetData_LWS(int rewardListIdx, LangWangSaiMain_MatchReward data)
    {
        txtTitle.SetText(GetRankTitle(data.startRank, data.endRank));
        Utils.ClearChild(rewardContent);
        int rewardCnt = data.rewards.Count;
        //设置列数
        int constrantCount = (rewardCnt == 4 ? 2 /*2列*/ : 3 /*3列*/ );
        rewardContent.GetComponent<GridLayoutGroup>().constraintCount = constrantCount;

        for (int i = 0; i < rewardCnt; i++)
        {
            WkCommonRewardItem wkCommonRewardItem = Instantiate(cellTemplate, rewardContent).GetComponent<WkCommonRewardItem>();
            WKCommonRewardData cellData = data.rewards[i];
            wkCommonRewardItem.SetData(cellData, true);
            wkCommonRewardItem.SetNumFontSize(32);
            wkCommonRewardItem.SetLocalImageDi("item_di_jbs");
        }
        CommonUIUtils.ForceRebuildLayoutImmediate(rewardContent);
    }

    public void SetData_HHSY(int rewardTabIdx, int cellIdx, HaoHuaShengYanMainRankReward data)
    {
        txtTitle.SetText(GetRankTitle(data.startRank, data.endRank));
        Utils.ClearChild(rewardContent);
        int rewardCnt = data.rewards.Count;
        //设置列数
        int constrantCount = (rewardCnt == 4 ? 2 /*2列*/ : 3 /*3列*/ );
        rewardContent.GetComponent<GridLayoutGroup>().constraintCount = constrantCount;

        for (int i = 0; i < rewardCnt; i++)
        {
            WkCommonRewardItem wkCommonRewardItem = Instantiate(cellTemplate, rewardContent).GetComponent<WkCommonRewardItem>();
            WKCommonRewardData cellData = data.rewards[i];
            wkCommonRewardItem.SetData(cellData, true);
            wkCommonRewardItem.SetNumFontSize(32);
            wkCommonRewardItem.SetLocalImageDi("item_di_jbs");
            // Only rewards of type 12 get the tag image; all others get an empty name.
            wkCommonRewardItem.SetLoaclImgTag(cellData.type == 12 ? "img_reward_owner_hhsy"/*冠名标签*/
                                                : "");
        }
        CommonUIUtils.ForceRebuildLayoutImmediate(rewardContent);
    }
    private string GetRankTitle(int startRank, int endRank)
    {
        string strRanking = string.Empty;
        // A single rank uses the fixed strings for 1 to 3 and otherwise kStrRankOther1 with that
        // rank, e.g. 7..7 formats 7.
        if (startRank == endRank)
        {
            if (startRank == 1)
            {
                return kStrRank1;//优先取冠
            }
            else if (startRank == 2)
            {
                return kStrRank2;
            }
            else if (startRank == 3)
            {
                return kStrRank3;
            }
            return string.Format(kStrRankOther1, startRank); //取其他值
        }
        // A span such as 4..10 formats both ends into kStrRankOther2.
        return string.Format(kStrRankOther2, startRank, endRank); // startRank--endRank
    }

}
