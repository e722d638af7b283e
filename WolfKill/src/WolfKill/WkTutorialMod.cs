/*
 * Fetches tutorial data over HTTP and caches it in four collections: the template list, template
 * details by id, scripts, and role lists by role type. Each getter serves its cache when the cache
 * is filled. Otherwise it POSTs, treats a JSON envelope with code 0 as success, splits tag and
 * skill text into lists, stores the result and dispatches a UI event. A failing code dispatches
 * null instead. An empty response returns with no event at all. The two lookup helpers search the
 * cached lists, so they return -1 until the matching fetch has finished. Dispose empties every
 * cache.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxsaRa;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using Selrevio;
namespace WolfKill
{
    public class WkTutorialMod : ModuleBase<WkTutorialMod>
    {
        /// <summary>
        /// Role lists keyed by role type; only GetTutorialGetRolesByType writes here.
        /// </summary>
        public Dictionary<int, List<TutorialTemplateRole>> TemplateRoleDict = new Dictionary<int, List<TutorialTemplateRole>>();
        public List<TutorialScriptData> TutorialScriptDataLst = new List<TutorialScriptData>();
        public List<TutorialTemplateInfo> TemplateInfoLst = new List<TutorialTemplateInfo>();
        /// <summary>
        /// Parsed template details keyed by template id; filled only by GetTutorialGetTemplateById.
        /// </summary>
        public Dictionary<int, WkTutorialGetTemplateByIdDetail> TemplateDetailDict = new Dictionary<int, WkTutorialGetTemplateByIdDetail>();

        public override void Init()
        {
            base.Init();
        }

        public override void Dispose()
        {
            TemplateRoleDict.Clear();
            TutorialScriptDataLst.Clear();
            TemplateInfoLst.Clear();
            TemplateDetailDict.Clear();
            base.Dispose();
        }

        public override void Clear()
        {
            base.Clear();
        }

        #region 接口获取数据

        /// <summary>
        /// The method is async void, so callers cannot await it; completion is signalled only by
        /// the event and the optional action. The cache counts as filled whenever it is non-empty,
        /// so an empty list from the server is fetched again on every call.
        /// </summary>
        public async void GetTutorialGetTemplates(Action action = null)
        {
            if (TemplateInfoLst.Count != 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplates", TemplateInfoLst);
                action?.Invoke();
                return;
            }
            string url = string.Empty;
            // Outside a room only the base URL is used; inside a room the room's game type is
            // appended as the fromGameType query parameter.
            if (RoomMod.Inst.SnapshotData == null)
            {
                url = LE_API_WolfKill.GuideGetTemplate;
            }
            else
            {
                url = LE_API_WolfKill.GuideGetTemplate + $"?fromGameType={RoomMod.Inst.SnapshotData.RoomInfo.GameType}";
            }
            string response = await HttpRequestUtil.POSTAsync(url, string.Empty);
            if (string.IsNullOrEmpty(response))
            {
                // An empty response returns before any event or callback, so a UI waiting on
                // UI_TutorialFreshTemplates receives nothing.
                return;
            }
            Debugger.Log(response);
            RootHttpResponse roothttpResp = JsonConvert.DeserializeObject<RootHttpResponse>(response);
            if (roothttpResp != null && roothttpResp.code == 0)
            {
                TemplateInfoLst.Clear();
                // The old list is cleared before the field is replaced, so anyone still holding
                // the old reference sees it emptied.
                TemplateInfoLst = JsonConvert.DeserializeObject<List<TutorialTemplateInfo>>(roothttpResp.data.ToString());
                foreach (var item in TemplateInfoLst)
                {
                    // Empty entries are dropped, so a tag text of "a,,b" yields ["a", "b"].
                    item.tagLst = ParseStr(item.templateTag, ',');
                    // The tip argument is empty, so templates never get the extra tip entry that
                    // roles can get.
                    item.skillLst = ParseSkills(item.templateTip, string.Empty);
                }
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplates", TemplateInfoLst);
                action?.Invoke();
            }
            else
            {
                // On failure the action is not invoked, unlike GetTutorialGetTemplateById, which
                // calls it with null.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplates", null);
            }
        }

        public async void GetTutorialGetTemplateById(int id, Action<WkTutorialGetTemplateByIdDetail> action = null)
        {
            // On a cache hit the event carries only the id, the same as after a fresh fetch, so
            // listeners must read the detail from TemplateDetailDict.
            if (TemplateDetailDict.TryGetValue(id, out WkTutorialGetTemplateByIdDetail data))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplateDetail", id);
                action?.Invoke(data);
                return;
            }

            string response = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.GuideGetTemplateById, id), string.Empty);
            Debugger.Log(response);
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            RootHttpResponse roothttpResp = JsonConvert.DeserializeObject<RootHttpResponse>(response);
            if (roothttpResp != null && roothttpResp.code == 0)
            {
                WkTutorialGetTemplateByIdDetail info = JsonConvert.DeserializeObject<WkTutorialGetTemplateByIdDetail>(roothttpResp.data.ToString());
                // Null data counts as failure, but the action is not called here, unlike the
                // non-zero-code branch below.
                if (info == null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplateDetail", null);
                    return;
                }
                info.tagLst = ParseStr(info.templateTag, ',');
                info.skillLst = ParseSkills(info.templateTip, string.Empty);
                ParseRoles(info.templateRoles);
                // The detail is cached only after all its lists are parsed, and it overwrites any
                // earlier entry for the same id.
                TemplateDetailDict[id] = info;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplateDetail", id);
                action?.Invoke(info);
            }
            else
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshTemplateDetail", null);
                action?.Invoke(null);
            }
        }

        public async void GetTutorialGetScript()
        {
            // Like the template list, a non-empty list is treated as cached, and this method has
            // no callback.
            if (TutorialScriptDataLst.Count != 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshScripts", TutorialScriptDataLst);
                return;
            }
            string response = await HttpRequestUtil.POSTAsync(LE_API_WolfKill.GuideGetScript, string.Empty);
            Debugger.Log(response);
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            RootHttpResponse roothttpResp = JsonConvert.DeserializeObject<RootHttpResponse>(response);
            if (roothttpResp != null && roothttpResp.code == 0)
            {
                TutorialScriptDataLst.Clear();
                // The list is replaced after Clear, so references to the previous list see it
                // empty.
                TutorialScriptDataLst = JsonConvert.DeserializeObject<List<TutorialScriptData>>(roothttpResp.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshScripts", TutorialScriptDataLst);
            }
            else
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshScripts", null);
            }
        }

        public async void GetTutorialGetRolesByType(int roleType)
        {
            // On a cache hit the event carries the cached list itself; after a fresh fetch the
            // stored list is likewise the event argument.
            if (TemplateRoleDict.TryGetValue(roleType, out List<TutorialTemplateRole> data))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshRoles", data);
                return;
            }
            string response = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.GuideGetRoleByType, roleType), string.Empty);
            Debugger.Log(response);
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            RootHttpResponse roothttpResp = JsonConvert.DeserializeObject<RootHttpResponse>(response);
            if (roothttpResp != null && roothttpResp.code == 0)
            {
                List<TutorialTemplateRole> list = JsonConvert.DeserializeObject<List<TutorialTemplateRole>>(roothttpResp.data.ToString());
                // Each role is modified in place before the list is cached, so cached roles always
                // carry their parsed skills.
                ParseRoles(list);
                TemplateRoleDict[roleType] = list;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshRoles", TemplateRoleDict[roleType]);
            }
            else
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_TutorialFreshRoles", null);
            }
        }

        /// <summary>
        /// Each role's skill list is built from roleSkill, with roleTip added as a final tip entry
        /// when it is non-empty.
        /// </summary>
        void ParseRoles(List<TutorialTemplateRole> roles)
        {
            foreach (var item in roles)
            {
                item.skillLst = ParseSkills(item.roleSkill, item.roleTip);
            }
        }

        /// <summary>
        /// boardId is matched against templateCode, and the template's id is returned. The result
        /// is -1 when nothing matches, including when the template list has not been fetched yet.
        /// </summary>
        public int GetSnByTemplateCode(int boardId)
        {
            var result = TemplateInfoLst.Find(info => { return info.templateCode == boardId; });
            if (result != null)
            {
                return result.id;
            }
            return -1;
        }

        public int GetScriptIndexById(int scriptId)
        {
            // FindIndex returns -1 when no script has this id or the scripts are not loaded yet.
            var index = TutorialScriptDataLst.FindIndex(info => { return info.id == scriptId; });
            return index;
        }

        /// <summary>
        /// Each non-empty line becomes one skill, split at its first colon. A full-width colon is
        /// searched for first, and the ASCII colon only when no full-width colon exists. Example:
        /// "Guard：protect one\nplain" gives one entry, name "Guard" and description "protect one".
        /// The line "plain" has no colon and is dropped, and colons after the first stay in the
        /// description.
        /// </summary>
        private List<TutorialSkillInfo> ParseSkills(string skillText, string tip)
        {
            string[] placeholderArr = skillText.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            List<TutorialSkillInfo> skilllst = new List<TutorialSkillInfo>();
            foreach (var item in placeholderArr)
            {
                int index = item.IndexOf('：');
                if (index == -1)
                {
                    index = item.IndexOf(':');
                }
                if (index != -1)
                {
                    skilllst.Add(new TutorialSkillInfo()
                    {
                        SkillName = item.Substring(0, index).Trim(),
                        SkillDes = item.Substring(index + 1).Trim()
                    });
                }
            }
            // A non-empty tip is always appended last, under the fixed name "贴士".
            if (!string.IsNullOrEmpty(tip))
            {
                skilllst.Add(new TutorialSkillInfo()
                {
                    SkillName = "贴士",
                    SkillDes = tip
                });
            }
            return skilllst;
        }
        private List<string> ParseStr(string tags, char splitChar)
        {
            // Empty entries are dropped, so leading, trailing or repeated separators add no blank
            // items.
            string[] tmpStr = tags.Split(new char[] { splitChar }, StringSplitOptions.RemoveEmptyEntries);
            List<string> skilllst = new List<string>();
            foreach (var item in tmpStr)
            {
                skilllst.Add(item);
            }
            return skilllst;
        }

        #endregion
    }

}
