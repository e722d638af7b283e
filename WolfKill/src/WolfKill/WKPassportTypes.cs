/*
 * Shows one passport in detail: a top part with title image, discount, price or unlocked state,
 * level progress and a minute countdown, plus two sub-tabs that list rewards and quests. Open
 * takes the passport id and its WKPassportData; OnInit registers click and list events, then
 * InitUIObjs wires the prefab references and ends with SetPassportData, which restarts the
 * countdown, colors the reward panel, fills the top part, sorts missions and opens the rewards
 * tab. While the dialog is shown, RefreshPassportTypesData swaps in new data and redraws the top
 * part and the current tab without restarting the timer or recoloring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Cinemachine;
using DG.Tweening;
using Common;
using GameCode.Scripts.Manager;
using System.Collections.Concurrent;
using IxsaRa;
using UnityEngine;
using UnityEngine.Networking;
using WolfKill.Config;

namespace WolfKill
{
       public class WKPassportTypes : DlgBase
       {
              private const string UIName = "WKPassportTypes";
              /// <summary>
              /// Single shared instance; fields keep their values between openings until OnDestroy
              /// resets some of them.
              /// </summary>
              public static readonly WKPassportTypes _ins = new WKPassportTypes();

              private UIImage picture;
              private UIText txtValue;
              private UIText txtTitle;
              private UIText txtTime;
              private UIText txtBuy;
              private UIButton btnBuy;
              private CanvasGroup topCanvas;

              private GameObject reward_lock;
              private WKUILoopList reward_wrapContent;
              private List<UIImage> reward_imageList = new List<UIImage>();
              private List<UIText> reward_txtList = new List<UIText>();
              
              private WKUILoopList quest_wrapContent;
              
              private UIText score_txtLevel;
              private UIText score_txtValue;
              private UIImage score_imgFill;
              private GameObject score_btnLevel;

              private List<TogglePageItem> toggleList = new List<TogglePageItem>();
              private List<WKMission> missionList = new List<WKMission>();
              private WKPassportData passportData;
              /// <summary>
              /// Countdown coroutine started on UIManager.instance rather than on this dialog, so
              /// it keeps running until InitTimer or OnDestroy stops it.
              /// </summary>
              private Coroutine coroutine;
              
              private int selectSubIndex = 0;
              private int passportId = 0;
              /// <summary>
              /// Index into passportData.passportConfigVos that picks the entry RefreshTopPart
              /// draws from.
              /// </summary>
              private int configIndex = 0;
              
              public override void Open(Action closeF, Transform trs, object obj)
              {
                     // obj must be an object array whose item 0 is a boxed int, because the
                     // unboxing cast throws InvalidCastException for any other type such as long,
                     // and whose item 1 is the passport data.
                     object[] objs = obj as object[];
                     
                     passportId = (int)objs[0];
                     passportData = objs[1] as WKPassportData;
                     
                     LoadPrefab(UIName, closeF, trs);
              }

              public override void OnInit(GameObject go)
              {
                     base.OnInit(go);
                     // Events are registered before InitUIObjs, whose last step draws the passport
                     // data.
                     InitUIEvent();
                     InitUIObjs();
              }

              private void InitUIEvent()
              {
                     SetEvent(53, 1500, OnPassportRewardItemUpdate);  //奖励列表
                     SetEvent(53, 1600, OnPassportQuestItemUpdate); //任务列表
                     SetEvent(10, 1500, OnClickBuyPassport); //解锁新手证
                     SetEvent(10, 2500, OnClickGetReward); //进度领取
                     SetEvent(10, 3500, OnClickHelp); //帮助
                     SetEvent(10, 4500, OnClickBuyLevel); //购买等级
                     SetEvent(22, 2000, OnClickToggle);  //二级页签
              }
              
              private void InitUIObjs()
              {
                     GameObject[] panels = m_Dlg.relatedGameObject;

                     picture = panels[0].GetComponent<UIImage>();
                     txtValue = panels[1].GetComponent<UIText>();
                     txtTitle = panels[2].GetComponent<UIText>();
                     txtTime = panels[3].GetComponent<UIText>();
                     txtBuy = panels[4].GetComponent<UIText>();
                     btnBuy = panels[5].GetComponent<UIButton>();
                     topCanvas = panels[6].GetComponent<CanvasGroup>();
                     // The top part stays invisible until the title image load callback in
                     // RefreshTopPart sets alpha to 1.
                     topCanvas.alpha = 0;
                     
                     // Tab 0 is rewards with its panel in slot 8, and tab 1 is quests with its
                     // panel in slot 10; the switch in SelectSubPanel relies on these indexes.
                     TogglePageItem toggle = new TogglePageItem(panels[7],panels[8].transform);
                     toggle.SetData(new TogglePageData(0, "奖励"),0);
                     toggleList.Add(toggle);
                     toggle = new TogglePageItem(panels[9],panels[10].transform);
                     toggle.SetData(new TogglePageData(1, "任务"),1);
                     toggleList.Add(toggle);

                     UIItem wrapContentObj = panels[8].GetComponent<UIItem>();
                     reward_lock = wrapContentObj.relatedGameObject[0];
                     reward_wrapContent = wrapContentObj.relatedGameObject[1].GetComponent<WKUILoopList>(); 
                     // Child slots 2 to 7 give six images and slots 8 to 10 give three texts.
                     // InitRewardPart gives images 0 to 2 sprites, images 3 to 5 color entries 0
                     // to 2, and the texts entries 3 to 5, so the color list for a passport type
                     // needs at least six entries.
                     for (int i = 2; i < 8; i++)
                     {
                            reward_imageList.Add(wrapContentObj.relatedGameObject[i].GetComponent<UIImage>());
                     }
                     for (int i = 8; i < 11; i++)
                     {
                            reward_txtList.Add(wrapContentObj.relatedGameObject[i].GetComponent<UIText>());
                     }
                     
                     wrapContentObj = panels[10].GetComponent<UIItem>();
                     quest_wrapContent = wrapContentObj.relatedGameObject[0].GetComponent<WKUILoopList>(); 
                     
                     wrapContentObj = panels[11].GetComponent<UIItem>();
                     score_txtLevel = wrapContentObj.relatedGameObject[0].GetComponent<UIText>(); 
                     score_txtValue = wrapContentObj.relatedGameObject[1].GetComponent<UIText>(); 
                     score_imgFill = wrapContentObj.relatedGameObject[2].GetComponent<UIImage>(); 
                     score_btnLevel = wrapContentObj.relatedGameObject[3];
                     
                     SetPassportData(passportId, passportData);
              }

              public override void OnShow()
              {
                     base.OnShow();
                     InitEventListener();
              }
              
              private void InitEventListener()
              {
                     LE_Event_Mgr.Get().AddEvent("RefreshPassportTypesData", RefreshPassportData);
              }
              
              public override void OnHide(int Code)
              {
                     DelEventListener();
                     base.OnHide(Code);
              }

              private void DelEventListener()
              {
                     LE_Event_Mgr.Get().DelEvent("RefreshPassportTypesData", RefreshPassportData);
              }
              
              public override void OnDestroy()
              {
                     base.OnDestroy();
                     selectSubIndex = 0;
                     passportId = 0;
                     toggleList.Clear();
                     reward_imageList.Clear();
                     reward_txtList.Clear();
                     missionList.Clear();
                     if (coroutine != null)
                     {
                            // The coroutine runs on UIManager, so it is stopped here; otherwise it
                            // would keep writing to txtTime after the dialog is gone.
                            UIManager.instance.StopCoroutine(coroutine);
                            coroutine = null;
                     }
              }

              public override void Clear()
              {
                     base.Clear();
              }

              /// <summary>
              /// Resets to the rewards tab and redraws everything for the given passport; it passes
              /// true as the refresh flag, whereas the event refresh passes false.
              /// </summary>
              public void SetPassportData(int passportId,WKPassportData passportData)
              {
                     selectSubIndex = 0;
                     this.passportId = passportId;
                     this.passportData = passportData;
                     
                     InitTimer();
                     InitRewardPart();
                     RefreshTopPart();
                     
                     // SortMissionList hands back a list through its out parameter, which replaces
                     // missionList rather than filling it.
                     IxsaRa.Singleton<WkMissionMod>.Inst.SortMissionList(passportData.missionList,out missionList);
                     SelectSubPanel(selectSubIndex,true);
              }

              private void RefreshPassportData(object obj)
              {
                     // A null payload is ignored; a non-null payload must be WKPassportData, or
                     // the cast yields null and the next steps throw.
                     if (obj == null)
                     {
                            return;
                     }
                     
                     passportData = obj as WKPassportData;
                     RefreshTopPart();
                     
                     IxsaRa.Singleton<WkMissionMod>.Inst.SortMissionList(passportData.missionList,out missionList);
                     // Keeps the current tab; unlike SetPassportData it neither restarts the timer
                     // nor recolors the reward panel.
                     SelectSubPanel(selectSubIndex,false);
              }

              private void SelectSubPanel(int index,bool isNeedRefresh = false)
              {
                     selectSubIndex = index;
                     // index must be 0 or 1, the only entries in toggleList; only the list of the
                     // chosen tab is redrawn below.
                     this.toggleList[selectSubIndex].SetOn(true);
                     for (int i = 0; i < this.toggleList.Count; i++)
                     {
                            this.toggleList[i].Selected(i == selectSubIndex);
                     }
                     switch (selectSubIndex)
                     {
                            case 0:
                                   RefreshReward(isNeedRefresh);
                                   break;
                            case 1:
                                   RefreshQuest();
                                   break;
                     }
              }
              
              private void RefreshTopPart()
              {
                     // buyIndex is 0 and goes into btnBuy.value while the passport is not bought;
                     // -1 marks the bought state, and OnClickBuyPassport ignores that value.
                     int buyIndex = 0;
                     
                     PassportConfigVo passportConfigVo = passportData.passportConfigVos[configIndex];
                     // The title image loads asynchronously, and the top part becomes visible only
                     // when the load callback runs.
                     HttpLoad.inst.LoadGif(passportConfigVo.passportTitleImg, picture, ()=>{topCanvas.alpha = 1;});
                     txtTitle.text = passportConfigVo.passportTitle;

                     txtValue.text = passportConfigVo.discount + "%";
                     // buyStatus 0 shows the price with a 元 suffix and the lock overlay over the
                     // rewards; any other value shows the unlocked text and hides the overlay.
                     if (passportConfigVo.buyStatus == 0)
                     {
                            txtBuy.text = passportConfigVo.price + "元";
                            reward_lock.SetActive(true);
                            btnBuy.value = buyIndex;
                     }
                     else
                     {
                            txtBuy.text = string.Format("<color=#C5AE7C>已解锁</color>");
                            reward_lock.SetActive(false);
                            btnBuy.value = -1;
                     }

                     score_txtLevel.text = passportData.userGameInfo.level.ToString();
                     // When canPuyLevel is non-zero the real progress is shown: 30 of 100 gives
                     // "30/100" and a fill of 0.3, and the float cast avoids integer division,
                     // which would give 0. Otherwise the bar reads max/max with a fill of 1, and
                     // the buy-level button is hidden.
                     if (passportData.fastUpLevel.canPuyLevel != 0)
                     {
                            score_txtValue.text =
                                   passportData.userGameInfo.userCurLevelScore + "/" +
                                   passportData.userGameInfo.curLevelMaxScore;
                            score_imgFill.fillAmount = (float)passportData.userGameInfo.userCurLevelScore /
                                                       passportData.userGameInfo.curLevelMaxScore;
                     }
                     else
                     {
                            score_txtValue.text =
                                   passportData.userGameInfo.curLevelMaxScore + "/" +
                                   passportData.userGameInfo.curLevelMaxScore;
                            score_imgFill.fillAmount = 1;
                     }

                     score_btnLevel.SetActive(passportData.fastUpLevel.canPuyLevel != 0);

                     // Tab red dots follow the server counts of claimable passport rewards and
                     // daily task rewards.
                     toggleList[0].SetRed(passportData.redDot.hasPassportRewardNum > 0);
                     toggleList[1].SetRed(passportData.redDot.hasDailyTaskRewardNum > 0);
              }
              
              private void InitTimer()
              {
                     // Stops any earlier countdown so that calling SetPassportData again does not
                     // leave two coroutines writing the same text.
                     if (coroutine != null)
                     {
                            UIManager.instance.StopCoroutine(coroutine);
                            coroutine = null;
                     }
                     
                     long countdown = passportData.countDownTime;
                     coroutine = UIManager.instance.StartCoroutine(CountDown(countdown));
              }
              
              /// <summary>
              /// Lowers countdown by one every 60 seconds, so countDownTime is spent as minutes:
              /// from 3 it shows 3, 2 and 1 a minute apart, then the ended text; 0 or less shows
              /// the ended text at once.
              /// </summary>
              private IEnumerator CountDown(long countdown)
              {
                     // One WaitForSeconds object is reused for every wait instead of a new one
                     // being allocated each loop.
                     WaitForSeconds second = new WaitForSeconds(60);

                     while (countdown > 0)
                     {
                            txtTime.text = WkCommonMod.GetTimeCountDownMin(countdown);
                            yield return second;
                            countdown--;
                     }
                     
                     txtTime.text = "已结束";
              }

              private void InitRewardPart()
              {
                     // The color type comes from the passColor of this passport's config row.
                     int passType = IxsaRa.Singleton<WKPassportMod>.Inst.GetPassportColorType(ConfTablePassMain.Get(passportId).passColor);
                     
                     for (int i = 0; i < reward_imageList.Count; i++)
                     {
                            if (i <= 2)
                            {
                                   // Images 0 to 2 get sprites named by the type name and by
                                   // position 1 to 3, following the pattern txz_{type}_titlebg_1.
                                   reward_imageList[i].SetSprite(string.Format("txz_{0}_titlebg_{1}", 
                                          IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[passType], (i + 1)));
                            }
                            else
                            {
                                   Color outColor = new Color();
                                   // Images 3 to 5 take color entries 0 to 2; a string that fails
                                   // to parse leaves the image color unchanged.
                                   if (ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[passType][i - 3], out outColor))
                                   {
                                          reward_imageList[i].color = outColor;
                                   }
                            }
                     }

                     for (int i = 0; i < reward_txtList.Count; i++)
                     {
                            Color outColor = new Color();
                            // Texts take color entries 3 to 5, after the three entries used by the
                            // images.
                            if (ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[passType][i + 3], out outColor))
                            {
                                   reward_txtList[i].color = outColor;
                            }
                     }
              }

              private void RefreshReward(bool isNeedRefresh)
              {
                     // One row per reward, starting at index 0; the refresh flag is true only when
                     // the call comes through SetPassportData.
                     reward_wrapContent.SetDataNum(passportData.passportRewards.Count, 0, isNeedRefresh);
              }
              
              private void OnPassportRewardItemUpdate(int a, object b)
              {
                     // The color type is looked up again for every row update instead of being
                     // kept in a field.
                     int passType = IxsaRa.Singleton<WKPassportMod>.Inst.GetPassportColorType(ConfTablePassMain.Get(passportId).passColor);
                     
                     // Row a is drawn from passportRewards together with the user's passport level
                     // and the color type.
                     PassportItemController.UpTypesItem(a, b, m_Cmp, "passportList", PassportTypesItem.Make, PassportTypesItem.SetItem,passportData.passportRewards,passportData.userPassportLevel,passType);
              }

              private void RefreshQuest()
              {
                     quest_wrapContent.SetDataNum(missionList.Count, 0);
              }

              private void OnPassportQuestItemUpdate(int a, object b)
              {
                     // Rows follow missionList in the order SortMissionList produced.
                     PassportItemController.UpQuestItem(a, b, m_Cmp, "questList", PassportQuestItem.Make, PassportQuestItem.SetItem,missionList,passportId);
              }

              private void OnClickToggle(int conId, object obj)
              {
                     int index = Convert.ToInt32(obj);
                     // There is no check for the current tab, so clicking it again redraws its
                     // list.
                     SelectSubPanel(index);
              }

              private void OnClickBuyPassport(int conId, object obj)
              {
                     int index = Convert.ToInt32(obj);
                     // -1 is the value RefreshTopPart stores in btnBuy once the passport is
                     // bought, and then the click opens nothing.
                     if (index == -1)
                     {
                            return;
                     }
                     // The buy popup gets the activity type, the passport id and the current data
                     // as a three-item array.
                     WKPassportBuyPop._ins.Open(null, null, new object[3]
                     {
                            ActivityType.Passport,
                            passportId,
                            passportData
                     });
              }
              
              private void OnClickGetReward(int conId, object obj)
              {
                     IxsaRa.Singleton<WKPassportMod>.Inst.GetPassportReward(ActivityType.Passport,passportId);
              }
              
              private void OnClickHelp(int conId, object obj)
              {
                     DlgWkSimpleHelpParam param = new DlgWkSimpleHelpParam()
                     {
                            titleText = WkStrHelper.GetSafeStr(10191100),
                            infoText = WkStrHelper.GetSafeStr(10220003),
                     };
                     DlgWkSimpleHelp._ins.Open(null, null, param);
              }

              private void OnClickBuyLevel(int conId, object obj)
              {
                     // Passes the id and the fastUpLevel block, whose canPuyLevel also decides
                     // whether the buy-level button is visible.
                     WKPassportBuyLevel._ins.Open(null,null,new object[2]{passportId, passportData.fastUpLevel});
              }
              
       }
}
