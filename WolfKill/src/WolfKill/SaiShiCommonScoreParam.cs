/*
 * Bundles a score type with a list of match schedule entries into one parameter object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    public class SaiShiCommonScoreParam
    {
        public DlgWkSaiShi_Score_Common.eSaiShiScoreType scoreType;
        public List<SaiShi_MatchScheduleList> matchGameTypeScoreList;
    }
}
