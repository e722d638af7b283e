/*
 * Plays the per-seat skill effects of the gaming dialog and reacts to phase, day, vote and
 * skill-info changes. Effect prefabs load asynchronously through ResourceManager loaders kept in
 * _resLoaders. Each loaded object goes into _allFlyItem, a hint list or _skillSpineGoList, and the
 * matching clear routine destroys it from there. A fly item waits a configured delay, flies to its
 * target seat and, 0.28 seconds later, plays an arrive effect that counts FinishCount down; at
 * zero, OnAllEffectFinish raises table-board events and drops the shared InShowSkill. Assigning
 * mGameStageInfo redraws seat choose frames, and the vote methods build or reuse a single VoteInfo
 * panel in the bct game type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;
using UnityEngine.UI;
using System.Linq;
using WolfKill.Config;
using WolfKill;


namespace WolfKill
{
	public partial class DlgWkGaming : DlgBase
	{
		/// <summary>
		/// Loads prefab and parents the instance under the seat's effect layer. All of that work
		/// happens in the load callback, so this method returns before the object exists. The
		/// instance lands in exactly one place: the hint record list, HintObj, or _allFlyItem when
		/// NeedHint is false. That choice decides which clear routine later destroys it.
		/// </summary>
		private void SetAnimation(GamePlayerUIData ui,string prefab,bool isUp = false,bool NeedHint = false,int skillId = 0)
		{
			ResLoader m_loader = ResourceManager.instance.CreateLoader(AssetType.GameObject, prefab, prefab, delegate (UnityEngine.Object obj)
			{
				GameObject m_GameObj = obj as GameObject;
				// ui is captured when the method is called; when it is null there is no seat to
				// attach to, so the loaded instance is discarded.
				if (ui == null)
				{
					GameObject.Destroy(m_GameObj);
					return;
				}
				// The object is deactivated while it is reparented and its transform is reset,
				// then reactivated.
				m_GameObj.SetActive(false);
				m_GameObj.transform.parent = ui.effectLayer;
				m_GameObj.transform.localScale = Vector3.one;
				m_GameObj.transform.localPosition = Vector3.zero;
				m_GameObj.SetActive(true);
				// SetParent keeps the world position by default, so a raised effect stays over the
				// seat but now draws under the grandparent of mListRoot9.
				if (isUp)
				{
					//获取到流程面板
					m_GameObj.transform.SetParent(mListRoot9.transform.parent.parent);
				}
				if (NeedHint)
				{
					// Each record carries the skill id, the skill's configured skillSignRemoveType
					// (0 when no config row exists) and the seat id, so hints can later be cleared
					// by type or by seat.
					if (TestUseNewHintClear)
					{
						// 创建提示记录
						int skillClearType = 0;
						int skillSeatId = 0;
						ConfTableRoleSkill roleSkillConf = ConfTableRoleSkill.Get(skillId);
						if (roleSkillConf != null)
						{
							skillClearType = roleSkillConf.skillSignRemoveType;
						}
						if (ui != null)
						{
							skillSeatId = ui.thisSeatId;
						}

						HintRecord record = new HintRecord(m_GameObj, skillId, skillClearType, skillSeatId);
						_hintRecordList.Add(record);
					}
					else
					{
						HintObj.Add(m_GameObj);
						// Hints for skill id 10703 are also registered in SkillMod's
						// specialHintList.
						if (skillId == 10703)
						{
							IxsaRa.Singleton<SkillMod>.Inst.specialHintList.Add(m_GameObj);
						}
					}
					// Runs after either hint path has added the new object.
					CheckHintLayer();
				}
				else
				{
					_allFlyItem.Add(m_GameObj);
				}
			}, new object[] { false}, "");
			// Every effect method in this file appends its loader to the same _resLoaders list.
			_resLoaders.Add(m_loader);
		}
		/// <summary>
		/// Acts only in the bct game type while the showing skill id is 3 or 4. In that case it
		/// loads the variant asset prefab + "_1" under Effect instead of the seat list's
		/// grandparent; in every other case it does nothing.
		/// </summary>
		private void SetFlyTimingItem(string prefab,GamePlayerUIData ui)
		{
			if (!IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
			{
				return;
			}
			Transform parent = mListRoot9.transform.parent.parent;
			// InShowSkill must be non-null when this runs.
			if (InShowSkill.SkillID == 4 || InShowSkill.SkillID == 3)
			{
				parent = Effect.transform;
				ResLoader m_loader1 = ResourceManager.instance.CreateLoader(AssetType.GameObject, prefab + "_1", prefab, delegate (UnityEngine.Object obj)
				{
					GameObject m_GameObj = obj as GameObject;
					if (!DlgWkGaming._ins.m_OnOpen)
					{
						GameObject.Destroy(m_GameObj);
					}
					m_GameObj.transform.parent = parent;
					m_GameObj.transform.localScale = Vector3.one;
					m_GameObj.transform.localPosition = Vector3.zero;
					_allFlyItem.Add(m_GameObj);
				}, new object[] { false }, "");
				_resLoaders.Add(m_loader1);
			}
		}
		/// <summary>
		/// Loads a fly item, fills its identity image through SetSpecialData and adds it to
		/// _allFlyItem. For any skill other than id 4 it then schedules the flight. After
		/// delayMoveTime seconds the item flies to ui's transform and the self skill background is
		/// cleared. The arrive effect named by actionSparkle plays 0.28 seconds after the flight
		/// starts.
		/// </summary>
		private void SetFlyItem(string prefab,GamePlayerUIData ui)
		{
			Transform parent = mListRoot9.transform.parent.parent;
			// Evaluated at call time, before the load completes, while conf below is read inside
			// the callback from whatever InShowSkill is by then.
			bool isTiming = InShowSkill.SkillID == 4;
			ResLoader m_loader = ResourceManager.instance.CreateLoader(AssetType.GameObject, prefab, prefab, delegate (UnityEngine.Object obj)
			{
				GameObject m_GameObj = obj as GameObject;
				if (!DlgWkGaming._ins.m_OnOpen)
				{
					GameObject.Destroy(m_GameObj);
				}
				m_GameObj.transform.parent = parent;
				m_GameObj.transform.localScale = Vector3.one;
				m_GameObj.transform.localPosition = Vector3.zero;
				SetSpecialData(m_GameObj,ui);
				_allFlyItem.Add(m_GameObj);
				if (!isTiming)
				{
					var conf = ConfTableRoleSkill.Get(InShowSkill.SkillID);
					// The delay is 1 second by default; in bct mode a config value of
					// actionMsgHideDelay = 0.5 makes the item leave after half a second.
					float delayMoveTime = 1f;
					if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
					{
						delayMoveTime = conf.actionMsgHideDelay;
					}
					// Both timers are stored in the same field, so once the outer one fires, the
					// field refers only to the pending arrive timer.
					_flyAnimationTimer = TimerManager.Instance.CreateTimer(TimerType.GameTime, false, delayMoveTime,
						delegate ()
						{
							FlyToPos(m_GameObj, ui.transform);
							ClearSelfSkillBg();

							_flyAnimationTimer = TimerManager.Instance.CreateTimer(TimerType.GameTime, false, 0.28f,
								delegate ()
								{
									PlayArriveAnimation(ui, conf.actionSparkle);
								});
						});
				}
			}, new object[] { false }, "");
			_resLoaders.Add(m_loader);
		}

		/// <summary>
		/// Clears InShowSkill and destroys every object in _allFlyItem at once rather than at the
		/// end of the frame.
		/// </summary>
		private void ClearAllGameObject()
		{
			InShowSkill = null;
			for (int i = 0; i < _allFlyItem.Count; i++)
			{
				GameObject.DestroyImmediate(_allFlyItem[i]);
			}
		}
		/// <summary>
		/// Handles the arrival at one target. It plays prefab on the seat raised above the list
		/// with no hint, refreshes the seat's hint animation while a skill is showing, and counts
		/// FinishCount down. With FinishCount at 3, the third arrival takes it from 1 to 0 and
		/// finishes the whole effect; any further arrival goes below 0 and finishes it again.
		/// </summary>
		private void PlayArriveAnimation(GamePlayerUIData ui,string prefab)
		{
			SetAnimation(ui, prefab, true);
			if (InShowSkill != null)
			{
				SetHintAnimation(false, ui.thisSeatId);
			}
			FinishCount--;
			if (FinishCount <= 0)
			{
				OnAllEffectFinish();

				// 技能动画(砰砰砰、天煞孤星、怪物猎人)结束后，延迟再清除一次动画提示
				if (_delayClearHintForSkillEndCo != null)
				{
					UIManager.instance.StopCoroutine(_delayClearHintForSkillEndCo);
					_delayClearHintForSkillEndCo = null;
				}
				// The earlier delayed clear is stopped first so only one is pending; the coroutine
				// runs on UIManager, not on this dialog, and clears hints again two frames later.
				_delayClearHintForSkillEndCo = UIManager.instance.StartCoroutine(DelayClearAnimationHintForSkillEnd());
			}
		}

		// 技能动画结束后延迟清除动画提示（跨2帧）
		private IEnumerator DelayClearAnimationHintForSkillEnd()
		{
			// 等待第1帧
			yield return null;
			// 等待第2帧
			yield return null;
			// 清除动画提示
			Events.TableBoard.OnClearAnimationHint.SafeInvoke(0);
		}

		/// <summary>
		/// Refreshes player info, raises both death events, clears animation hints with type 0 and
		/// raises AllAnimationFinish. Only then does it destroy the fly items and timers, so
		/// listeners run while those objects still exist but after InShowSkill is null.
		/// </summary>
		private void OnAllEffectFinish()
		{
			InShowSkill = null;
			Events.TablePlayer.OnTablePlayerInfoChanged.SafeInvoke(0,0);
			// 直接出局由OnAllEffectFinish函数刷新
			Events.TableBoard.OnRoleDeath.SafeInvoke(0);
			Events.TableBoard.OnRoleDeathLx.SafeInvoke(0);
			
			// 清除动画层的提示（技能时间提示箭头/玩家身上的提示）
			Events.TableBoard.OnClearAnimationHint.SafeInvoke(0);
			Events.TableBoard.AllAnimationFinish.SafeInvoke();
			ClearAllGameObject();
			ClearTimer();
		}
		/// <summary>
		/// Sets the sprite of the fly item's child named "identity" according to the skill config's
		/// actionMsgIdentityType. It returns silently when the config row, the type, the child or
		/// the UIImage is missing. An unrecognised type string leaves the image unchanged.
		/// </summary>
		private void SetSpecialData(GameObject gameObject,GamePlayerUIData ui)
		{
			ConfTableRoleSkill conf = ConfTableRoleSkill.Get(InShowSkill.SkillID);
			if (conf == null)
			{
				return;
			}
			string type = conf.actionMsgIdentityType;
			if (string.IsNullOrEmpty(type))
			{
				return;
			}
			Transform t = gameObject.transform.Find("identity");
			if (t == null)
			{
				return;
			}
			UIImage imgRole = t.GetComponent<UIImage>();
			if (imgRole == null)
			{
				return;
			}
			//技能提供的身份
			if (type == "roleId")
			{
				SetIdentityByRoleId(imgRole, ui);
			}
			else if (type == "param")
			{
				SetIdentityByParam(imgRole, ui);
			}
			else if (type == "campType")
			{
				SetIdentityByCampType(imgRole, ui);
			}
			else if (type == "skillIdParam")
			{
				SetIdentityBySkillIdAndParam(imgRole, ui);
			}
			else if (type == "ambiguousIdentity")
			{
				//不明身份
				SetIdentityByAmbiguousIdentity(imgRole, ui);
			}
		}
		/// <summary>
		/// Uses the role of the player in ui's seat, and role 3599 is shown with the sprite of role
		/// 3505; for example role 1001 gives "SkillImgage_Role_1001".
		/// </summary>
		private void SetIdentityByRoleId(UIImage imgRole,GamePlayerUIData ui)
		{
			int roleId = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(ui.thisSeatId).RoleID;
			if (roleId == 3599)
			{
				roleId = 3505;
			}
			imgRole.SetSprite(string.Format("SkillImgage_Role_{0}", roleId));
		}
		private void SetIdentityByParam(UIImage imgRole, GamePlayerUIData ui)
		{
			// Uses the showing skill's Param, so Param 7 gives "SkillImgage_Role_7".
			imgRole.SetSprite("SkillImgage_Role_" + InShowSkill.Param);
		}
		private void SetIdentityBySkillIdAndParam(UIImage imgRole, GamePlayerUIData ui)
		{
			// Skill 30161 with Param 2 gives "SkillImgage_Role_30161_2".
			imgRole.SetSprite("SkillImgage_Role_" + InShowSkill.SkillID.ToString() + "_" + InShowSkill.Param);
		}
		/// <summary>
		/// Reads the first target seat of the showing skill, not ui's seat. CampType 3 gets a fixed
		/// sprite; any other camp gets a sprite keyed by the target's RoleID.
		/// </summary>
		private void SetIdentityByCampType(UIImage imgRole,GamePlayerUIData ui)
		{
			TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(InShowSkill.TargetSeatID[0]);
			string identity = player.CampType == 3 ? "SkillImage_30161_3001" : string.Format("SkillImage_30161_{0}", player.RoleID);
			imgRole.SetSprite(identity);
		}
		/// <summary>
		/// Also reads the first target seat; type 0 gets the fixed role-2006 sprite, and type 4
		/// would give "SkillImgage_Role_1075_4".
		/// </summary>
		private void SetIdentityByAmbiguousIdentity(UIImage imgRole,GamePlayerUIData ui)
		{
			TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(InShowSkill.TargetSeatID[0]);
			string identity = player.AmbiguousIdentityType == 0 ? "SkillImgage_Role_2006" : string.Format("SkillImgage_Role_1075_{0}", player.AmbiguousIdentityType);
			imgRole.SetSprite(identity);
		}
		/// <summary>
		/// Shows the range alert on each seat in BlinkSeatID; seats with no player item are
		/// skipped.
		/// </summary>
		private void SetShowSkillRangeHint(SCUseSkillResponse msg)
		{
			for (int i = 0; i < msg.BlinkSeatID.Count; i++)
			{
				int seatID = msg.BlinkSeatID[i];
				if (mPlayerItemList.ContainsKey(seatID))
				{
					GamePlayerUIData ui = GetPlayerDataBySeatId(seatID);
					SetSeatShowSkillRangeHint(ui);
				}
			}
		}
		private void SetSeatShowSkillRangeHint(GamePlayerUIData ui)
		{
			ui.ShowSkillRangeAlert();
		}

		private void OnPlaySkillSpine(object obj)
		{
			// The event argument must be an object[] whose first element is the prefab name; a
			// null or empty name plays nothing.
			string prefab =(obj as object[])[0] as string;
			if (string.IsNullOrEmpty(prefab))
			{
				return;
			}
			float showTime = 0;
			DoPlaySkillSpine(Effect.transform, prefab, Vector3.zero, showTime);
		}
		/// <summary>
		/// Sets _isPlayingSkillSpine before loading starts. The loaded object is placed at pos
		/// under parent and tracked in _skillSpineGoList. Its first child SkeletonGraphic then gets
		/// the named animation queued once on track 0, and that animation's completion ends the
		/// spine.
		/// </summary>
		private void DoPlaySkillSpine(Transform parent, string prefab, UnityEngine.Vector3 pos, float showTime,string animation = "animation")
		{
			_isPlayingSkillSpine = true;

			ResLoader m_loader = ResourceManager.instance.CreateLoader(AssetType.GameObject, prefab, prefab, delegate (UnityEngine.Object obj)
			{
				GameObject m_GameObj = obj as GameObject;
				if (parent == null)
				{
					GameObject.Destroy(m_GameObj);
					return;
				}
				m_GameObj.SetActive(true);
				m_GameObj.transform.SetParent(parent);
				m_GameObj.transform.localScale = Vector3.one;
				m_GameObj.transform.localPosition = pos;
				_skillSpineGoList.Add(m_GameObj);

				Spine.Unity.SkeletonGraphic s = m_GameObj.GetComponentInChildren<Spine.Unity.SkeletonGraphic>();
				if (s != null)
				{
					// AddAnimation with delay 0 appends after anything already on track 0 rather
					// than replacing it.
					s.AnimationState.AddAnimation(0, animation, false, 0).Complete += new Spine.AnimationState.TrackEntryDelegate(OnSkillSpineComplete);
				}
			}, new object[] { false }, "");
			_resLoaders.Add(m_loader);
		}

		/// <summary>
		/// Clears the playing flag and unsubscribes; delegates built from the same method and
		/// target compare equal, so the removal matches the subscription. Destruction is then
		/// deferred through a restarted coroutine.
		/// </summary>
		void OnSkillSpineComplete(Spine.TrackEntry trackEntry)
		{
			_isPlayingSkillSpine = false;

			trackEntry.Complete -= new Spine.AnimationState.TrackEntryDelegate(OnSkillSpineComplete);

			if (_delayClearSkillSpineCo != null)
			{
				UIManager.instance.StopCoroutine(_delayClearSkillSpineCo);
				_delayClearSkillSpineCo = null;
			}
			_delayClearSkillSpineCo = UIManager.instance.StartCoroutine(DelayClearSkillSpine());
		}

		/// <summary>
		/// Waits one frame so the objects are destroyed outside the Spine completion callback that
		/// started this.
		/// </summary>
		IEnumerator DelayClearSkillSpine()
		{
			yield return null;
			ClearAllSkillSpineGameObject();
		}

		/// <summary>
		/// Destroys every tracked spine object, empties the list and resets
		/// _delayDestroySkillSpineGoTimer.
		/// </summary>
		private void ClearAllSkillSpineGameObject()
		{
			for (int i = 0; i < _skillSpineGoList.Count; i++)
			{
				GameObject.DestroyImmediate(_skillSpineGoList[i]);
			}
			_skillSpineGoList.Clear();
			_delayDestroySkillSpineGoTimer = null;
		}

		/// <summary>
		/// Only assigning a new value runs SetGameStageAction; setting fields on the existing
		/// object, as OnVoteValid does, does not redraw frames.
		/// </summary>
		private GameStageInfo mGameStageInfo
		{
			get
			{
				return _mGameStageInfo;
			}
			set
			{
				_mGameStageInfo = value;
				SetGameStageAction();
			}
		}

		private void InitializeSkillHandlers()
		{
			// Ids 10131 and 10701 share one handler; the collection initializer throws on a
			// duplicate key.
			_skillHandlers = new Dictionary<int, SkillHandler>
			{
				{ 10131, HandleDreamerSkill },          // 做梦人技能
				{ 10701, HandleDreamerSkill },          // 苏醒的做梦人（复用做梦人的逻辑）
				{ 10591, HandleCastingSkill },          // 诅咒师技能
				{ 30371, HandleSniperWolfSkill },       // 神枪狼技能
				{ 30661, HandleDreamerWolfSkill },       // 梦魇狼技能
				{ 40581, HandlePossessSkill },  		// 殉教者技能
				{ 30692, HandleChooseCardSkill}     // 选中技能
			};
		}

		private void SetGameStageAction()
		{
			// SKILL shows skill choose frames; VOTE, PoliceChooseSpeak and Nominate show vote
			// frames; every other stage removes all frames.
			switch (_mGameStageInfo.GameStage)
			{
				case EGameStage.SKILL:
					SetSkillChooseFrame(); // 设置技能选择框
					break;
				case EGameStage.VOTE:
				case EGameStage.PoliceChooseSpeak:
				case EGameStage.Nominate:
					SetVoteChooseFrame(); // 设置选择框
					break;
				default:
					ClearAllSkillChooseFrame();//取消掉选择框
					break;
			}
		}

		/// <summary>
		/// Hard refresh: removes all frames, then loads one frame per listed seat that has a player
		/// item. A config row for SkId must exist.
		/// </summary>
		public void UpdateSkillChooseSeats(int SkId, List<int> seats)
		{
			ClearAllSkillChooseFrame();
			List<int> validSeats = seats;
			string prefabName = ConfTableRoleSkill.Get(SkId).skillCanChooseFrame; // 选择框资源name;
			Debugger.LogError("skillCanChooseFrame===" + prefabName);
			for (int i = 0; i < validSeats.Count; i++)
			{
				int seat = validSeats[i];
				if (mPlayerItemList.ContainsKey(seat))
				{
					Transform parent = GetPlayerDataBySeatId(seat).effectLayer;
					LoadOneSkillChooseFrame(parent, prefabName, seat);
				}
			}
		}

		/// <summary>
		/// Soft refresh: diffs the new seats against _allSkillChooseFrame, so frames that stay
		/// listed are kept. With current frames {1,2,3} and new seats {2,3,5}, frame 1 is destroyed
		/// and only seat 5 is loaded.
		/// </summary>
		public void UpdateSkillChooseSeatsSoft(int SkId, List<int> seats)
		{
			List<int> validSeats = seats;
			string prefabName = ConfTableRoleSkill.Get(SkId).skillCanChooseFrame; // 选择框资源name;
			
			// 先找出需要销毁的选择框（当前存在但不在新列表中的）
			List<int> seatsToRemove = new List<int>();
			// Removals are collected first because removing from a Dictionary while enumerating
			// its Keys throws.
			foreach (int currentSeat in _allSkillChooseFrame.Keys)
			{
				if (!validSeats.Contains(currentSeat))
				{
					seatsToRemove.Add(currentSeat);
				}
			}

			// 销毁不再需要的选择框
			for (int i = 0; i < seatsToRemove.Count; i++)
			{
				int seatToRemove = seatsToRemove[i];
				if (_allSkillChooseFrame.TryGetValue(seatToRemove, out GameObject chooseFrame))
				{
					GameObject.DestroyImmediate(chooseFrame);
					_allSkillChooseFrame.Remove(seatToRemove);
				}
			}

			// 为新增的座位创建选择框
			for (int i = 0; i < validSeats.Count; i++)
			{
				int seat = validSeats[i];
				// 只对不存在选择框但在有效座位列表中的玩家创建新选择框
				if (!_allSkillChooseFrame.TryGetValue(seat, out GameObject existingFrame) && mPlayerItemList.ContainsKey(seat))
				{
					Transform parent = GetPlayerDataBySeatId(seat).effectLayer;
					LoadOneSkillChooseFrame(parent, prefabName, seat);
				}
			}
			Debugger.LogError("skillCanChooseFrame===" + prefabName);

		}
		/// <summary>
		/// Full refresh from the current board, skipped when there is no board; isReconect reaches
		/// only the buff refresh.
		/// </summary>
		private void RefreshInfo(bool isReconect = false)
		{
			if(IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard == null)
			{
				return;
			}
			SetPlayerData();
			SetTimeInfo();
			SetUseSkillInfo();
			SetBuffInfo(isReconect);
			SetPhaseInfoStr();
		}

		private void SetPhaseInfoStr()
		{
			// Nothing happens when the board has no phase string info; the repeated fields are
			// copied into new lists with ToList.
			SCPhaseStrDictionaryInfo m_CurPhaseStrInfo = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CurPhaseStrInfo;
			if (m_CurPhaseStrInfo != null)
			{
				PhaseParamInfo phaseInfo = new PhaseParamInfo();
				StrDictionaryInfo mInfo = m_CurPhaseStrInfo.Info;
				phaseInfo.ActSeatID = mInfo.ActSeatId;
				phaseInfo.ActorName = mInfo.ActorName;
				phaseInfo.AimSeatID = mInfo.AimSeatId;
				phaseInfo.AimCamp = mInfo.AimCamp;
				phaseInfo.EndTime = mInfo.EndTime;
				phaseInfo.OutSeatIDs = mInfo.OutSeatID.ToList();
				phaseInfo.ActRoleName = mInfo.ActorRoleName.ToList();
				phaseInfo.ShowRoleName = mInfo.ShowRoleName.ToList();
				this.OnPhaseParamInfo(mInfo.ShowTime, mInfo.StrSn, phaseInfo);
			}
		}

		/// <summary>
		/// Only in bct mode: hides the vote panel and its element 2, then restores the carousel tip
		/// text on gameTime.
		/// </summary>
		private void ResetTips()
		{
			if (!IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
			{
				return;
			}
			if (VoteInfo != null)
			{
				VoteInfo.SetActive(false);
				VoteInfo.GetComponent<UIItem>().relatedGameObject[2].SetActive(false);
				if (gameTime != null)
				{
					gameTime.SetTipsActive(true);
					gameTime.SetCarouseText(m_newPhaseShowText, false);
					gameTime.SetTipsAnchor();
				}
			}
		}
		private void OnSnapDataChanged()
		{
			// A snapshot change is refreshed as a reconnect.
			RefreshInfo(true);
		}
		/// <summary>
		/// Phases whose logicType is 16, 9 or 5 reset selection and stage. Every phase then
		/// refreshes skill info, hides the abandon ticket and clears ticket items. Specific phase
		/// ids additionally trigger hint clearing, the record animation, night or day effects, or
		/// the bct vote start.
		/// </summary>
		private void OnPhaseIDChanged(int phaseID)
		{
			//判断是否轮次开始
			if (IsCurPhase(16) || IsCurPhase(9) || IsCurPhase(5))
			{
				// -1 means no seat is selected; the new GameStageInfo goes through the property,
				// so SetGameStageAction runs for it.
				curSltSeatId = -1;
				mGameStageInfo = new GameStageInfo();
				SetPlayerDefaultBg(true);
				mGameActionRoot.SetActive(false);
			}
			SetUseSkillInfo();
			ticket_abandon.gameObject.SetActive(false);
			ClearTicketItem();

			if (phaseID == 3020001)
			{
				//清除提示
				Events.TableBoard.OnClearAnimationHint.SafeInvoke(AnimationHintClearType.AnimationEnd); // 清除动画层的提示（技能时间提示箭头/玩家身上的提示）
			}
			else if (phaseID == 2010001)
			{
				Events.TableBoard.OnClearAnimationHint.SafeInvoke(AnimationHintClearType.DayStart);
			}
			else if (phaseID == 3030001 || phaseID == 3030004)
			{
				// 夜晚结束阶段、夜晚狼人结束阶段：清除夜晚阶段的提示
				Events.TableBoard.OnClearAnimationHint.SafeInvoke(AnimationHintClearType.NightEnd);
			}

			// ContainsValue scans every entry of kShowRecordDic.
			if (ConfigClient.kShowRecordDic.ContainsValue(phaseID))
			{
				DlgWkRecordAnimation._ins.Open();
			}

			//显示夜晚的动画
			if (phaseID == 2020022)
			{
				DlgWkSpineFeedback._ins.Open(null, null, DlgWkSpineFeedback.FeedBackType.NIGHT_PHASE_EFFECT);
			}
			else if (phaseID == 2020024)
			{
				DlgWkSpineFeedback._ins.Open(null, null, DlgWkSpineFeedback.FeedBackType.DAY_PHASE_EFFECT);
			}

			//BUS 模式下，在开始投票的时候，会展示技能特效和投票提示和投票动画，这个时候，需要在头像层跳转静姿态
			if (phaseID == 3150001)
			{
				//播放姿态
				Events.TableBoard.OnBctVoteStart.SafeInvoke();
			}
		}

		/// <summary>
		/// 是否是当前的阶段
		/// </summary>
		/// <param name="logicType"></param>
		/// <returns></returns>
		private bool IsCurPhase(int logicType)
		{
			// Compares the configured logicType of the current phase; returns false when there is
			// no phase info or no config row.
			SCPhaseInfo pahseInfo = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CurPhaseInfo;
			if (pahseInfo == null)
				return false;
			ConfTableBoardPhase confPhase = ConfTableBoardPhase.Get(pahseInfo.PhaseTableID);
			if (confPhase == null)
				return false;
			return confPhase.logicType == logicType;
		}
		/// <summary>
		/// A new day refreshes the timer and resets the selection and stage in the same way as a
		/// round start.
		/// </summary>
		private void OnDaysChanged()
		{
			SetTimeInfo();
			curSltSeatId = -1;
			mGameStageInfo = new GameStageInfo();
			SetPlayerDefaultBg(true);
			mGameActionRoot.SetActive(false);
		}

		private void OnSkillInfoChanged()
		{
			SetUseSkillInfo();
		}

		private void ClearBuffInfo()
		{
			// Empties the buff icon and background frame of every in-game player.
			foreach (KeyValuePair<int, TablePlayer> m in IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng())
			{
				int seatID = m.Value.SeatID;
				GamePlayerUIData uid = GetPlayerDataBySeatId(seatID);
				uid.SetBuffIcon("");
				uid.SetBgFrame(false);
			}
		}
		/// <summary>
		/// For each in-game player, sets the buff and identity icons, passing whether that seat has
		/// left.
		/// </summary>
		private void SetBuffInfo(bool isReconect = false)
		{
			GamePlayerUIData ui = null;
			foreach (KeyValuePair<int, TablePlayer> m in IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng())
			{
				int seatID = m.Value.SeatID;
				ui = GetPlayerDataBySeatId(seatID);
				var isLeft = IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(seatID);
				SetSpecialBuffIcon(ui, m.Value, isLeft, isReconect);
				SetSpecialIdentityIcon(ui, m.Value,isLeft);
			}
		}
		/// <summary>
		/// Only in bct mode. The first call instantiates VoteInfo under VoteInfoParent and plays
		/// its show animation; later calls reuse it. Either way the text is refilled.
		/// </summary>
		private void OnNominateTextTip()
		{
			// 不是bct模式不处理
			if (!IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
			{
				return;
			}
			if (VoteInfo == null)
			{
				VoteInfo = GameObject.Instantiate(VoteInfoPrfab);
				VoteInfo.transform.parent = VoteInfoParent.transform;
				VoteInfo.transform.localScale = Vector3.one;
				VoteInfo.transform.localPosition = Vector3.zero;
				// 投票内容和玩家时间进行展示
				BctVoteInfoPlayShowAnim(); 
				//处理投票逻辑
				SetVoteInfoText();
			}
			else
			{
				//处理投票逻辑
				SetVoteInfoText();
			}
		}
		/// <summary>
		/// Same create-or-reuse pattern as OnNominateTextTip, filling the panel from the nominate
		/// list; outSeatId defaults to -1.
		/// </summary>
		private void OnNominateTip(List<NominateInfo> infolist,int outSeatId = -1)
		{
			// 不是bct模式不处理
			if (!IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
			{
				return;
			}

			if (VoteInfo == null)
			{
				VoteInfo = GameObject.Instantiate(VoteInfoPrfab);
				VoteInfo.transform.parent = VoteInfoParent.transform;
				VoteInfo.transform.localScale = Vector3.one;
				VoteInfo.transform.localPosition = Vector3.zero;
				// 投票内容和玩家时间进行展示
				BctVoteInfoPlayShowAnim(); 
				//处理投票逻辑
				SetVoteInfo(infolist,outSeatId);
			}else
			{
				//处理投票逻辑
				SetVoteInfo(infolist,outSeatId);
			}
		}
		/// <summary>
		/// Enters the vote stage only when phase info and its config row exist. The cancel button
		/// shows only when the local player is dead and not marked IsNovote. The fields of the
		/// existing mGameStageInfo are set last, so the setter does not run here.
		/// </summary>
		private void OnVoteValid(List<int> seatIDs, long endTime,List<NominateInfo> infolist)
		{
			SCPhaseInfo pahseInfo = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CurPhaseInfo;
			if (pahseInfo == null)
			{
				return;
			}
			ConfTableBoardPhase confPhase = ConfTableBoardPhase.Get(pahseInfo.PhaseTableID);
			if (confPhase == null)
			{
				return;
			}
			mGameActionRoot.SetActive(true);
			var showCancel = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf().IsDead && !IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf().IsNovote;
			mGameActionRoot.SetButtonRoot(true, true, showCancel);
			mGameActionRoot.SetCancelText(0);
			mGameActionRoot.SetActionText(WkStrHelper.GetSafeStr(10190041));
			
			//投票发现只锁定一个投票目标，需要显示头顶投票，反之，只展示文案提示
			if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct() && seatIDs.Count == 1)
			{
				mGameStageInfo.SeatID = seatIDs[0];
				mGameActionRoot.SetTips("");

				//关闭头顶说话动效
				TablePlayer player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(mGameStageInfo.SeatID);
				//播放关闭头顶说话动效
				if (player != null)
				{
					player.StopTalkAnim();
					player.IsSpeak = false;
				}
			}
			else
			{
				mGameActionRoot.SetTips(WkStrHelper.GetStrDictionary(10160013));
			}
			mGameStageInfo.Params = seatIDs;
			mGameStageInfo.GameStage = EGameStage.VOTE;
			IxsaRa.Singleton<TableBoardMod>.Inst.CheckSkillFeedbackAndPlay();//氛围技能和投票动效的播放逻辑
		}
		private void HideVoteText()
		{
			if (VoteInfo == null)
			{
				return;
			}
			// Element 5 of relatedGameObject is the text container that SetVoteInfoText fills.
			VoteInfo.GetComponent<UIItem>().relatedGameObject[5].SetActive(false);
		}
		private void SetVoteText(int textId)
		{
			if (VoteInfo == null)
			{
				return;
			}
			string context = WkStrHelper.GetStrDictionary(textId);
			// Element 4 holds the title text.
			VoteInfo.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>().SetText(context);
		}

		/// <summary>
		/// Shows VoteInfo and hides the gameTime tip, playing the show animation only when the
		/// panel was inactive. When phase string info exists, it then fills the title (element 4),
		/// the state text (element 1) and the countdown (element 0).
		/// </summary>
		private void SetVoteInfoText()
		{
			if (VoteInfo == null)
			{
				return;
			}
			if (gameTime != null)
			{
				gameTime.SetTipsAnchor();
				gameTime.SetTipsActive(false);
			}
			if (!VoteInfo.activeSelf)
			{
				BctVoteInfoPlayShowAnim();
			}
			VoteInfo.SetActive(true);
			SCPhaseStrDictionaryInfo m_CurPhaseStrInfo = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CurPhaseStrInfo;
			int configID = IxsaRa.Singleton<TableBoardMod>.Inst.GetCurPhaseConfigID();
			// A negative configID means there is no current phase config.
			if (m_CurPhaseStrInfo != null && configID >= 0)
			{
				string topTitle = WkStrHelper.GetSafeStr(ConfTableBoardPhase.Get(configID).topTitleDesc);
				
				PhaseParamInfo phaseInfo = new PhaseParamInfo();
				StrDictionaryInfo mInfo = m_CurPhaseStrInfo.Info;
				phaseInfo.ActSeatID = mInfo.ActSeatId;
				phaseInfo.ActorName = mInfo.ActorName;
				phaseInfo.AimSeatID = mInfo.AimSeatId;
				phaseInfo.AimCamp = mInfo.AimCamp;
				phaseInfo.EndTime = mInfo.EndTime;
				phaseInfo.OutSeatIDs = mInfo.OutSeatID.ToList();
				phaseInfo.ActRoleName = mInfo.ActorRoleName.ToList();
				phaseInfo.ShowRoleName = mInfo.ShowRoleName.ToList();
				
				string value = WkStrHelper.GetStrDictionary(mInfo.StrSn, phaseInfo);
				if (gameTime != null)
				{
					gameTime.SetTipsAnchor();
					gameTime.SetTipsActive(false);
				}
				if (!VoteInfo.activeSelf)
				{
					BctVoteInfoPlayShowAnim();
				}
				VoteInfo.SetActive(true);
				var relatedGameObject = VoteInfo.GetComponent<UIItem>().relatedGameObject;
				relatedGameObject[5].SetActive(true);
				relatedGameObject[4].GetComponent<UIText>().SetText(topTitle);
				
				UIText m_tipStateText = relatedGameObject[1].GetComponent<UIText>();
				UITimeCountDown uiTime = relatedGameObject[0].GetComponent<UITimeCountDown>();
				
				m_tipStateText.SetText(value);
				SetVoteTime(mInfo.EndTime, uiTime);
				// The countdown's parent shows only when ShowTime is 1.
				uiTime.transform.parent.gameObject.SetActive(mInfo.ShowTime == 1);
				
				// The layout is rebuilt at once so the container's size follows the new text in
				// this frame.
				CommonUIUtils.ForceRebuildLayoutImmediate(relatedGameObject[5].transform);
			}
		}
		/// <summary>
		/// Passing true shows the text container and refills it.
		/// </summary>
		private void ShowTextContext(bool state)
		{
			if (VoteInfo == null)
			{
				return;
			}
			VoteInfo.GetComponent<UIItem>().relatedGameObject[5].SetActive(state);
			if (state)
			{
				SetVoteInfoText();
			}
		}
	}
}
