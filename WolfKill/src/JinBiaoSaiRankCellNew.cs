/*
 * Builds and fills rows of a rank list backed by WKSaiShiRankNormalCell and passes the isTR flag
 * through to each cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class JinBiaoSaiRankCellNew
{
    /// <summary>
    /// Caches the transform under "trs" and the cell under "rankCell", the key the two setters read
    /// back.
    /// </summary>
    public static Dictionary<string, object> MakeRewardItem(Transform tr)
    {
        return new Dictionary<string, object>() {
            { "trs", tr },
            { "rankCell", tr.GetComponent<WKSaiShiRankNormalCell>() }
        };
    }

    public static void SetData(bool isTR, Dictionary<string, object> aItem, JinBiaoSai_HomeRank rankInfo, int idx)
    {
        Tp<WKSaiShiRankNormalCell>.Get(aItem["rankCell"]).SetData_JBS(isTR, rankInfo, idx);
    }

    /// <summary>
    /// Uses the same cell call as SaiShiRankCell.SetDataDefault, but passes isTR where that helper
    /// passes false.
    /// </summary>
    public static void SetDataDefault(bool isTR, Dictionary<string, object> aItem, int idx)
    {
        Tp<WKSaiShiRankNormalCell>.Get(aItem["rankCell"]).SetDataDefault(idx, isTR);
    }

}
