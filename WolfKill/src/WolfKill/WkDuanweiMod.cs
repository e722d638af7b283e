/*
 * Rank (Duanwei) helpers: styles a rank title with colors from DuanweiColorDic, fetches data for
 * the rank reward dialog and opens it, and reads ConfTableRankBase rows to give a level's score
 * span and the score reached inside a level.
 */
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WkDuanweiMod : ModuleBase<WkDuanweiMod>
    {
        // 颜色对照表1，对应称号颜色
        // 颜色对照表2，对应白银-大师投票背景类
        // 颜色对照表3，对应grandmaster背景类
        public readonly Dictionary<int, string[]> DuanweiColorDic = new Dictionary<int, string[]>()
        {
            {0,new string[]{"#E4E4E4","#E4E4E4","#616161"} },
            {1,new string[]{"#F5FFFB","#C2F09E","#046B2A"} },
            {2,new string[]{"#F9FDFF","#C5E7FD","#08617F"} },
            {3,new string[]{"#F9FEFE","#F2F155","#2754A1"} },
            {4,new string[]{"#FFFFFF","#DBCFF5","#5832AA"} },
            {5,new string[]{"#F7FAFD","#CDC9FB","#1C1DBE"} },
            {6,new string[]{"#FFFCF2","#F1E86B","#9F2518"} },
            {7,new string[]{"#FFFFFB","#F7E83B","#6C130B"} },
        };

        /// <summary>
        /// ratingLevel must be a DuanweiColorDic key from 0 to 7, or the indexer throws
        /// KeyNotFoundException. Entries 0 and 1 become the top and bottom keys of the
        /// GradientColor, and entry 2 becomes the OutLineEx effect color, so txtTrans needs both
        /// components. The gradient changes only if both of its colors parse.
        /// </summary>
        public void SetDuanweiTitle(Transform txtTrans, int ratingLevel)
        {
            var data = DuanweiColorDic[ratingLevel];
            if (ColorUtility.TryParseHtmlString(data[0], out var colorTop) && ColorUtility.TryParseHtmlString(data[1], out var colorBottom))
            {
                txtTrans.GetComponent<GradientColor>().gradient.colorKeys = new GradientColorKey[] {
                    new GradientColorKey(colorTop, 0f),
                    new GradientColorKey(colorBottom, 1f)
                };
            }

            if (ColorUtility.TryParseHtmlString(data[2], out var shadowColor))
            {
                txtTrans.GetComponent<OutLineEx>().effectColor = shadowColor;
            }
        }

        //获取段位奖励展示
        public void GetDuanweiRewardShow(RatingInfo ratingInfo)
        {
            // Nothing opens when the reply is null or its code is not 0; otherwise the dialog
            // receives the data and ratingInfo together as a two-element object array.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetDuanweiRewardShow), "", (string json) =>
            {
                WKDuanweiRewardResponse response = JsonConvert.DeserializeObject<WKDuanweiRewardResponse>(json);
                if(response == null || response.code != 0)
                {
                    return;
                }
                DlgWKDuanweiReward._ins.Open(null, null, new object[] { response.data,ratingInfo });
            });
        }

        public float GetDuanweiMaxScoreByLevel(int level)
        {
            // Returns the difference column of the ConfTableRankBase row for level.
            var confTableRankBase = WolfKill.Config.ConfTableRankBase.Get(level);
            return confTableRankBase.difference;
        }
        
        public float GetDuanweiCurrentScoreByData(int level,long score)
        {
            // Score reached inside the level: if the level's base score is 1200 and score is 1350,
            // the result is 150.
            var baseScore = WolfKill.Config.ConfTableRankBase.Get(level).score;
            return score-baseScore;
        }
    }
}
