/*
 * Builds the skill-box stage section. It sets a fixed title and background, clones one skill row
 * under groupRoot for each entry in stageData.skillBoxDatas, then forces a layout rebuild.
 * Existing children are kept, so repeated calls add more rows.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;
using WolfKill.Config;

public class Replay_GroupItem_skillBox : MonoBehaviour
{
    public UIText uiText;
    public UIImage titleBg;
    public Transform groupRoot;

    public Replay_GroupItem_skill replay_GroupItem_Skill;

    public void SetData(SkillBoxStageData stageData)
    {
        uiText.text = CommonUIUtils.SetColor(WkStrHelper.GetSafeStr(10190083), "FFFBD7");
        titleBg.SetSprite("bg_tjbx_01");
        List<OneReplayData> datas = stageData.skillBoxDatas;
        for (int i = 0; i < datas.Count; i++)
        {
            var item = GameObject.Instantiate<Replay_GroupItem_skill>(replay_GroupItem_Skill, groupRoot);
            item.gameObject.SetActive(true);
            item.SetData(datas[i]);
        }
        // 立即刷新布局
        CommonUIUtils.ForceRebuildLayoutImmediate(groupRoot);
    }
}
