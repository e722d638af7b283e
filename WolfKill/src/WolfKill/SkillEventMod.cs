/*
 * Builds a SkillEvent from a skill's configured event row and manages a handheld prop that is
 * attached for one skill. GetTriggerEvent matches the caller's trigger data against the row, then
 * SetSkillEventParams resolves avatar part ids by sex and character. ShowPartOnPlayTrigger keeps
 * the prop's loader and a timer in fields. OnIntoNormalChannel releases them on time stage
 * changes, and Dispose releases them on teardown. Clear runs on Dispose and whenever the game
 * state leaves GAME.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using WolfKill.Config;
using Common.Config;
using UnityEngine;
using SelveVia;

namespace WolfKill
{
    public class SkillEventMod : ModuleBase<SkillEventMod>
    {
        /// <summary>
        /// Timer created by ShowPartOnPlayTrigger; removed in Dispose, and in OnIntoNormalChannel
        /// only while a loader is held.
        /// </summary>
        private GmTimer playEffectTimer;
        /// <summary>
        /// Loader for the handheld prop; it is cleared and set to null once released, so each
        /// release path checks it for null first.
        /// </summary>
        private ResLoader _handleLoader;
        public override void Init()
        {
            base.Init();
            // Every time stage change releases the prop; Dispose unsubscribes the same handler.
            Events.TableBoard.OnTimeStageChanged += OnIntoNormalChannel;
        }

        public override void Dispose()
        {
            Events.TableBoard.OnTimeStageChanged -= OnIntoNormalChannel;
            if (null != this._handleLoader)
            {
                this._handleLoader.Clear();
                this._handleLoader = null;
            }
            if (null != playEffectTimer)
            {
                TimerManager.Instance.RemoveTimer(playEffectTimer);
                playEffectTimer = null;
            }
            // Clear runs after the loader and timer are released, then the base disposal.
            Clear();
            base.Dispose();
        }
    
        /// <summary>
        /// Returns null when the skill has no event row or no trigger data is given. Otherwise it
        /// returns an event for the first entry whose type and param both equal the row's, e.g. a
        /// row with triggerType 2 and triggerParam 5 matches only an entry with type value 2 and
        /// Param 5.
        /// </summary>
        public SkillEvent GetTriggerEvent(int skillID, List<SkillTriggerData> skillTriggerDataList,int sex,int characterId = 0)
        {
            var skillEventConf = ConfTableRoleSkillEvent.Get(skillID);
            if (skillEventConf == null) return null;
            if(null == skillTriggerDataList || skillTriggerDataList.Count == 0) return null;

            for (int i = 0; i < skillTriggerDataList.Count; i++)
            {
                ESkillTriggerType type = skillTriggerDataList[i].SkillTriggerType;
                int param = skillTriggerDataList[i].Param;
                if (skillEventConf.triggerType== (int)type && skillEventConf.triggerParam==param)
                {
                    var skillEvent = new SkillEvent();
                    skillEvent.EventTime = skillEventConf.triggerTime;    
                    skillEvent.EventType = skillEventConf.eventType;
                    
                    // EventTime and EventType come straight from the row; only the part list
                    // depends on sex and character.
                    SetSkillEventParams(skillEventConf,ref skillEvent,sex,characterId);
                    
                    return skillEvent;
                }
            }
            return null;
        }

        /// <summary>
        /// Any sex other than 1 takes the eventParam1 arrays. A nonzero characterId replaces that
        /// choice with the _1 variant for the same sex. If the chosen array is null, EventParam
        /// stays null and an error is logged.
        /// </summary>
        private void SetSkillEventParams(ConfTableRoleSkillEvent skillEventConf,ref SkillEvent skillEvent,int sex, int characterId = 0)
        {
            //男性是2 女性是1
            int[] eventParams = sex == 1 ? skillEventConf.eventParam2 : skillEventConf.eventParam1;
            if (characterId != 0)
            {
                eventParams = sex == 1 ? skillEventConf.eventParam2_1 : skillEventConf.eventParam1_1;
            }
            
            if(eventParams != null)
            {
                skillEvent.EventParam = new List<ConfAvatarParts>();
                foreach (var param in eventParams)
                {
                    ConfAvatarParts confID = ConfAvatarParts.Get(param);
                    // Ids with no part row are logged and skipped, so the list can be shorter than
                    // the array.
                    if(null !=confID)
                        skillEvent.EventParam.Add(confID);
                    else
                    {
                        Debugger.LogError($"ConfAvatarParts {param} == null");                        
                    }
                }
            }
            else
            {
                Debugger.LogError($"配置错误ConfTableRoleSkillEvent {skillEventConf.sn} eventParam error"); 
            }
        }
        public override void OnStateChange()
        {
            base.OnStateChange();
            // Leaving the GAME state clears the module.
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                Clear();
            }
        }

        public void ShowPartOnPlayTrigger(int skillId, ISKActorEntity bindTargetActor)
        {
            // Only skill id 30411 attaches a prop; every other id does nothing.
            if (skillId == 30411)
            {
                try
                {
                    _handleLoader = AvatarManager.instance.AddHandheldObject(bindTargetActor.GameObject, "E_yijielangwang_jieqiang_Modle", "Bip001 Prop1", new Vector3(90,0,0));
                }
                catch (Exception e)
                {
                    // If attaching throws, the error is logged, _handleLoader keeps its previous
                    // value and the timer is still created.
                    Debugger.LogError(e.ToString());
                }

                // After 0.5 seconds the actor's CharacterBlendEffect, if present, re-initialises
                // its child node layers.
                playEffectTimer = TimerManager.Instance.CreateTimer(TimerType.IGNORE_PAUSE, true, 0.5f, () =>
                {
                    try
                    {
                        var changeColorScript = bindTargetActor.GameObject.GetComponent<CharacterBlendEffect>();
                        if (changeColorScript != null)
                        {
                            changeColorScript.InitChildNodeLayer();
                        }
                    }
                    catch (Exception e)
                    {
                        Debugger.LogError(e.ToString());
                    }
                });
            }   
        }

        public void OnIntoNormalChannel()
        {
            if (null != this._handleLoader)
            {
                this._handleLoader.Clear();
                this._handleLoader = null;
            
                // The timer is removed only inside the loader check, so a timer without a loader
                // is left running here.
                if (null != playEffectTimer)
                {
                    TimerManager.Instance.RemoveTimer(playEffectTimer);
                    playEffectTimer = null;
                }
            }
        }
    }
}
