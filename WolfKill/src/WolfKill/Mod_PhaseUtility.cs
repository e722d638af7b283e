/*
 * Turns string-table entries that contain {name} placeholders into display text filled from a
 * server phase message. GetServerStr and GetSplitStr both copy the message into a PhaseParamInfo
 * first, then look up the template by its StrSn through GetSafeStr. GetStrDictionary substitutes
 * every placeholder to build one string. Parse walks the same placeholders and returns a list of
 * segments, keeping the values that ParseParam flags (mostly seat numbers) as separate entries so
 * callers can handle them apart from the surrounding text. Placeholder names match regardless of
 * case, and unknown names resolve to nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using WolfKill.Config;


namespace WolfKill
{
    /// <summary>
    /// Flattened copy of one server phase message. Each field feeds one placeholder in
    /// GetSpecifiedData and ParseParam, where the list fields are joined or split.
    /// </summary>
    public class PhaseParamInfo
    {
        public int ActSeatID;
        public string ActorName;
        public int AimSeatID;
        public int AimCamp;
        public long EndTime;
        public List<int> OutSeatIDs;
        public List<string> ActRoleName;
        public string BoardName;
        public int DayNum;
        public List<int> PoliceSeatIDs;
        public List<int> AimSeatsID;
        public List<string> ShowRoleName;
    }

    public static class WkStrHelper
    {
        #region 接受服务器文字信息

        /// <summary>
        /// 根据strsn和服务器发来的参数，拼接原文
        /// </summary>
        /// <param name="info">服务器发来阶段信息</param>
        /// <returns>最终文案</returns>
        public static string GetServerStr(StrDictionaryInfo info)
        {
            var param = GenPhaseParamInfo(info);
            return GetStrDictionary(info.StrSn, param);
        }

        /// <summary>
        /// ToList copies each repeated field into a new List, so later changes to the returned
        /// object do not touch the message.
        /// </summary>
        public static PhaseParamInfo GenPhaseParamInfo(StrDictionaryInfo info)
        {
            return new PhaseParamInfo()
            {
                ActSeatID = info.ActSeatId,
                ActorName = info.ActorName,
                AimSeatID = info.AimSeatId,
                AimCamp = info.AimCamp,
                EndTime = info.EndTime,
                OutSeatIDs = info.OutSeatID.ToList(),
                ActRoleName = info.ActorRoleName.ToList(),
                BoardName = info.BoardName,
                DayNum = info.DayNum,
                PoliceSeatIDs = info.PoliceSeatID.ToList(),
                AimSeatsID = info.AimSeatsId.ToList(),
                ShowRoleName = info.ShowRoleName.ToList()
            };
        }

        #endregion

        #region 带参数的文字处理

        #region 保持原来参数替换不动

        /// <summary>
        /// Extension on a string-table id. Every {...} token is collected first and then replaced
        /// one at a time. Regex.Replace swaps all occurrences of a token, so a placeholder repeated
        /// in the template is filled on its first pass and later passes match nothing. With a null
        /// paramInfo every placeholder becomes an empty string. For the template "第{daynum}天" with
        /// DayNum 3, the result is "第3天".
        /// </summary>
        public static string GetStrDictionary(this int id, PhaseParamInfo paramInfo = null)
        {
            var strDict = GetSafeStr(id);
            // [^}]* stops at the first closing brace, so "{a}{b}" yields two tokens rather than
            // one.
            string pattern = @"\{([^}]*)\}"; // 匹配花括号内的内容的正则表达式
            var matches = Regex.Matches(strDict, pattern);
            List<string> extractedContents = new List<string>();

            foreach (Match match in matches)
            {
                extractedContents.Add(match.Value);
            }

            for (int i = 0; i < extractedContents.Count; i++)
            {
                var param = GetSpecifiedData(extractedContents[i], paramInfo);
                strDict = Regex.Replace(strDict, extractedContents[i], param);
            }


            return strDict;
        }

        /// <summary>
        /// 获取具体数据
        /// </summary>
        /// <param name="param"></param>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        private static string GetSpecifiedData(string param, PhaseParamInfo paramInfo)
        {
            if (paramInfo == null)
            {
                return "";
            }

            param = param.ToLower();
            switch (param)
            {
                case "{actseatid}":
                    return paramInfo.ActSeatID.ToString();
                case "{actorname}":
                    return paramInfo.ActorName;
                case "{playername}":
                    return "3";
                case "{aimseatid}":
                    return paramInfo.AimSeatID.ToString();
                case "{aimseatsid}":
                    {
                        // Each seat gets the 号 suffix and entries are separated by 、. For example,
                        // AimSeatsID [3, 5] gives "3号、5号", and an empty list gives "".
                        var list = paramInfo.AimSeatsID;
                        var sb = new System.Text.StringBuilder();
                        for (int i = 0; i < list.Count; i++)
                        {
                            sb.Append(string.Format("{0}号", list[i]));
                            if (i < list.Count - 1) sb.Append("、");
                        }

                        return sb.ToString();
                    }
                case "{aimcamp}":
                    // Camp 1 selects text 10190003 and any other value selects 10190004, both read
                    // through GetSafeStr.
                    return GetSafeStr(paramInfo.AimCamp == 1 ? 10190003 : 10190004);
                case "{selfseatid}":
                    {
                        // Takes the local player from the table module rather than from the
                        // message. Without a local player the placeholder is dropped.
                        var player = TablePlayerMod.Inst.GetSelf();
                        if (player == null) return "";
                        return player.SeatID.ToString();
                    }
                case "{outseatid}":
                    {
                        // Seat ids are joined with 、 and no suffix, so [2, 7] gives "2、7".
                        var list = paramInfo.OutSeatIDs;
                        var stingList = new List<int>();
                        for (int i = 0; i < list.Count; i++)
                        {
                            stingList.Add(list[i]);
                        }

                        var sb = new System.Text.StringBuilder();
                        sb.AppendJoin("、", stingList);
                        return sb.ToString();
                    }
                case "{actorrolename}":
                    {
                        var list = paramInfo.ActRoleName;
                        var sb = new System.Text.StringBuilder();
                        for (int i = 0; i < list.Count; i++)
                        {
                            sb.Append(list[i]);
                            if (i < list.Count - 1) sb.Append("、");
                        }

                        return sb.ToString();
                    }
                case "{boardname}":
                    return paramInfo.BoardName;
                case "{daynum}":
                    return paramInfo.DayNum.ToString();
                case "{policeseatid}":
                    return string.Join("、", paramInfo.PoliceSeatIDs);
                case "{showrolename}":
                    {
                        var list = paramInfo.ShowRoleName;
                        var sb = new System.Text.StringBuilder();
                        for (int i = 0; i < list.Count; i++)
                        {
                            sb.Append(list[i]);
                            if (i < list.Count - 1) sb.Append("、");
                        }
                        return sb.ToString();
                    }
                default:
                    return "";
            }
        }

        /// <summary>
        /// When the entry is missing, logs an error and returns "unknown text [id]" so the gap
        /// shows in the UI; id 42 would become "unknown text [42]".
        /// </summary>
        public static string GetSafeStr(this int id)
        {
            var conf = ConfStrDictionary.Get(id);
            if (conf == null)
            {
                Debugger.LogError("StrDictionary not found id: " + id);
                return string.Format("unknown text [{0}]", id);
            }
            return conf.str;
        }

        #endregion


        #region 重写动画文案分割params方法

        /// <summary>
        /// The template is trimmed before parsing, so leading or trailing whitespace in the table
        /// does not produce extra segments.
        /// </summary>
        public static List<string> GetSplitStr(StrDictionaryInfo info)
        {
            var param = GenPhaseParamInfo(info);
            return Parse(GetSafeStr(info.StrSn).Trim(), param);
        }

        /// <summary>
        /// Splits the template into an ordered list of segments. Literal text, and placeholders for
        /// which ParseParam returns false, pile up in mergeCache. When ParseParam returns true, the
        /// piled-up text is flushed as one segment and the placeholder's entries are appended as
        /// segments of their own; an empty flush is skipped. For example,
        /// "第{daynum}天{aimseatid}号出局" with DayNum 2 and AimSeatID 5 gives ["第2天", "5", "号出局"].
        /// </summary>
        private static List<string> Parse(string input, PhaseParamInfo paramInfo)
        {
            // 正则表达式匹配 {参数名} 格式的参数  
            var paramMatches = Regex.Matches(input, @"\{(.*?)\}");
            List<string> parts = new List<string>();
            int lastEnd = 0;
            var mergeCache = new System.Text.StringBuilder();
            foreach (Match match in paramMatches)
            {
                int index = match.Index;
                string param = match.Value;

                // 添加参数之前的文本部分
                if (index > lastEnd)
                {
                    mergeCache.Append(input.Substring(lastEnd, index - lastEnd));
                }

                // A fresh list per placeholder keeps one placeholder's output from mixing with
                // another's.
                List<string> output = new List<string>();
                var parse = ParseParam(match.Value, output, paramInfo);
                if (parse)
                {
                    string str = mergeCache.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        parts.Add(str);
                    }
                    mergeCache.Clear();
                    parts.AddRange(output);
                }
                else
                {
                    // Values that are not split are concatenated into the running text. An unknown
                    // placeholder or a null paramInfo adds nothing, so the token simply
                    // disappears.
                    var str = output.Aggregate("", (current, it) => current + it);
                    mergeCache.Append(str);
                }
               

                // Moves past the token so the next Substring starts right after the closing brace.
                lastEnd = match.Index + match.Length;
            }

            // 添加剩余的文本  
            if (lastEnd < input.Length)
            {
                mergeCache.Append(input.Substring(lastEnd, input.Length - lastEnd));
            }

            var last = mergeCache.ToString();
            if (!string.IsNullOrEmpty(last))
            {
                parts.Add(last);
            }

            mergeCache.Clear();
            return parts;
        }


        /// <summary>
        /// 获取具体数据
        /// </summary>
        /// <param name="param"></param>
        /// <param name="parts"></param>
        /// <param name="paramInfo"></param>
        /// <returns></returns>
        private static bool ParseParam(string param, List<string> parts, PhaseParamInfo paramInfo)
        {
            if (paramInfo == null)
            {
                return false;
            }

            bool specialCase = false;
            param = param.ToLower();
            switch (param)
            {
                case "{actseatid}":
                    parts.Add(paramInfo.ActSeatID.ToString());
                    specialCase = true;
                    break;
                case "{actorname}":
                    parts.Add(paramInfo.ActorName);
                    break;
                case "{aimseatid}":
                    parts.Add(paramInfo.AimSeatID.ToString());
                    specialCase = true;
                    break;
                case "{aimseatsid}":
                    {
                        // Each seat id and its 号 separator become separate entries, so [3, 5]
                        // gives "3", "号、", "5", "号".
                        for (int i = 0; i < paramInfo.AimSeatsID.Count; i++)
                        {
                            parts.Add(paramInfo.AimSeatsID[i].ToString());
                            parts.Add(i < paramInfo.AimSeatsID.Count - 1 ? "号、" : "号");
                        }
                        specialCase = true;
                        break;
                    }
                case "{aimcamp}":
                    {
                        var str = GetSafeStr(paramInfo.AimCamp == 1 ? 10190003 : 10190004);
                        parts.Add(str);
                        break;
                    }
                case "{selfseatid}":
                    {
                        var player = TablePlayerMod.Inst.GetSelf();
                        // Without a local player nothing is added and the result stays false, so
                        // the placeholder vanishes from the text.
                        if (player == null) break;
                        parts.Add(player.SeatID.ToString());
                        specialCase = true;
                        break;
                    }
                case "{outseatid}":
                    // Out seats become one entry per id with no separator between them, unlike the
                    // 、-joined form in GetSpecifiedData.
                    parts.AddRange(paramInfo.OutSeatIDs.Select(t => t.ToString()));
                    specialCase = true;
                    break;
                case "{actorrolename}":
                    {
                        var str = string.Join("、", paramInfo.ActRoleName);
                        parts.Add(str);
                        break;
                    }
                case "{boardname}":
                    parts.Add(paramInfo.BoardName);
                    break;
                case "{daynum}":
                    parts.Add(paramInfo.DayNum.ToString());
                    break;
                case "{policeseatid}":
                    parts.AddRange(paramInfo.PoliceSeatIDs.Select(t => t.ToString()));
                    specialCase = true;
                    break;
                case "{showrolename}":
                    {
                        var str = string.Join("、", paramInfo.ShowRoleName);
                        parts.Add(str);
                        break;
                    }
            }

            return specialCase;
        }

        #endregion

        #endregion
    }
}
