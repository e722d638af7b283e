/*
 * Debug dialog that replays skill effects and character animations during a match without any
 * server input. A JSON text, typed in or taken from one of five built-in presets, is parsed by
 * MakeMsg into an SCUseSkillResponse and handed to SkillMod as if the server had sent it. OnInit
 * binds the buttons, reads the input fields and builds one preset button per btnsDic entry. These
 * buttons all share the FUNC control id and carry their dictionary key as their value, which
 * OnClickFuncBtn uses to find the action. Other buttons fill in a sample JSON, trigger an
 * animation on a seat, or toggle the role-invite test on the gaming dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace WolfKill
{

    //战斗中 技能特效调试 界面
    public class DlgWkDebugPlaySkill : DlgBase
    {

        private const string UIName = "DlgWkDebugPlaySkill";
        /// <summary>
        /// Single shared instance; the static preset actions close the dialog through it.
        /// </summary>
        public static readonly DlgWkDebugPlaySkill _ins = new DlgWkDebugPlaySkill();

        #region UI组件变量

        private UIInputField totalInputField;
        
        //玩家按钮
        private Transform contentTrans1;
        
        /// <summary>
        /// Static, so it holds the template taken in the most recent OnInit, whichever instance ran
        /// it.
        /// </summary>
        private static GameObject btnItem1;

        //动作触发
        private UIInputField triggerNameField;
        private UIInputField triggerSeatIdField;

        /// <summary>
        /// Maps each preset button's value to its label and to the static method it runs; the
        /// constructor fills it once.
        /// </summary>
        private Dictionary<int, BtnInfo> btnsDic;
        #endregion 

        #region 构造方法

        public DlgWkDebugPlaySkill()
        {
            // Keys are BtnType values cast to int and must be unique; SetDebugList1 turns each
            // entry into one button whose value is its key.
            btnsDic = new Dictionary<int, BtnInfo>
            {
                {
                    (int)BtnType.PlaySkillBtn_1,
                    new BtnInfo { name = "自爆", action = PlaySkill_1 }
                },
                {
                    (int)BtnType.PlaySkillBtn_2,
                    new BtnInfo { name = "袭击", action = PlaySkill_2 }
                },
                {
                    (int)BtnType.PlaySkillBtn_3,
                    new BtnInfo { name = "双刀", action = PlaySkill_3 }
                },
                {
                    (int)BtnType.PlaySkillBtn_4,
                    new BtnInfo { name = "刺杀", action = PlaySkill_4 }
                },
                {
                    (int)BtnType.PlaySkillBtn_5,
                    new BtnInfo { name = "圣裁", action = PlaySkill_5 }
                }
            };
        }
        #endregion

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            // Events are bound first, and SetDebugList1 must follow InitUIObjs because it uses the
            // template and container read there.
            InitUIEvent();
            InitUIObjs();
            SetDebugList1();
        }

        private void InitUIEvent()
        {
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.CLOSE, OnClickBtnClose);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.CONFIRM, OnClickBtnConfirm);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.MakeStr, OnClickBtnMakeStr);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.FUNC, OnClickFuncBtn);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.CONFIRM_TRIGGERANIM, OnClickBtnTriggerAnim);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.CONFIRM_TEST_ROLE_INVITE, OnClickBtnTestRoleInvite);
        }

        private void InitUIObjs()
        {
            var gos = m_Dlg.relatedGameObject;
            // The prefab's related objects have a fixed order: 0 is the JSON input, 1 the button
            // template, 2 the button container, 3 the trigger name input and 4 the seat id input.
            totalInputField = gos[0].GetComponent<UIInputField>();
            btnItem1 = gos[1];
            contentTrans1 = gos[2].GetComponent<Transform>();
            triggerNameField = gos[3].GetComponent<UIInputField>();
            triggerSeatIdField = gos[4].GetComponent<UIInputField>();
        }

        /// <summary>
        /// 事件监听
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private void InitEventListener()
        {
        }

        /// <summary>
        /// 隐藏界面时
        /// </summary>
        /// <param name="Code"></param>
        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        /// <summary>
        /// 删除监听
        /// </summary>
        private void DelEventListener()
        {
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// 从json字符串构建使用技能的消息
        /// </summary>
        private static SCUseSkillResponse MakeMsg(string inputStr)
        {
            //json解析
            var obj = JsonConvert.DeserializeObject<UseSkillResponse>(inputStr);
            // Newtonsoft throws on malformed JSON instead of returning null, so this check only
            // covers input such as the literal null; keys with no matching property, such as desc,
            // are ignored, and missing numbers stay 0.
            if (obj != null)
            {
                var msg = new SCUseSkillResponse();
                // The target list is emptied before copying so it holds only the parsed seats; a
                // missing targetSeatID leaves it empty, and [3,4] gives targets 3 and 4.
                msg.TargetSeatID.Clear();
                if (obj.targetSeatID != null)
                {
                    for (int i = 0; i < obj.targetSeatID.Count; ++i)
                    {
                        msg.TargetSeatID.Add(obj.targetSeatID[i]);
                    }
                }
                msg.SkillID = obj.skillID;
                msg.Param = obj.param;
                msg.SeatID = obj.casterSeatID;
                msg.CampType = obj.campType;
                msg.IdentityType = obj.identityType;
                // StrInfo is set to null explicitly because no JSON key maps to it.
                msg.StrInfo = null;
                return msg;
            }
            return null;
        }

        #region 按钮点击事件

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickBtnMakeStr(int conId, object obj)
        {
            string inputStr = totalInputField.text;
            // An empty box is filled with a sample, skill 30012 cast from seat 1 on seat 1 with
            // camp 3 and identity 3; existing text is written back unchanged.
            if (string.IsNullOrEmpty(inputStr))
            {
                inputStr =
                    "{\r\n    \"desc\": \"备注\"," +
                    "\r\n    \"skillID\": 30012," +
                    "\r\n    \"casterSeatID\": 1," +
                    "\r\n    \"targetSeatID\":[\r\n        1\r\n    ]," +
                    "\r\n    \"param\": \"\"," +
                    "\r\n    \"campType\": 3," +
                    "\r\n    \"identityType\": 3\r\n}";
            }
            totalInputField.text = inputStr;
        }

        //根据输入的字符串构造技能使用消息
        private void OnClickBtnConfirm(int conId, object obj)
        {
            string inputStr = totalInputField.text;
            // Empty input returns without closing; otherwise the dialog closes whether or not
            // parsing produced a message.
            if (string.IsNullOrEmpty(inputStr))
            {
                return;
            }
            var msg = MakeMsg(inputStr);
            if (msg != null)
            {
                // The parsed fields are logged before dispatch, so the Debugger output shows what
                // was sent.
                string strDebugInfo = $"Debug use skill, skillID : {msg.SkillID} casterSeatId :" +
                                      $"{msg.SeatID} targetSeatId :{msg.TargetSeatID}  " +
                                      $" campType :" +
                                      $"{msg.CampType} identityType :{msg.IdentityType} param :{msg.Param} strInfo :" +
                                      $"{msg.StrInfo}";
                Debugger.Log(strDebugInfo);
                // The built message goes through the same SkillMod handler that a server response
                // would use.
                IxsaRa.Singleton<SkillMod>.Inst.OnSCUseSkillResponse(msg);
            }
            Close();
        }

        //动作触发
        private void OnClickBtnTriggerAnim(int conId, object obj)
        {
            string triggerName = triggerNameField.text;
            // An empty trigger name falls back to "stand".
            if (string.IsNullOrEmpty(triggerName))
            {
                //触发stand
                triggerName = "stand";
            }

            string seatIdText = triggerSeatIdField.text;
            // The seat defaults to 1: an empty box keeps 1, the text "0" is replaced by 1, "5"
            // gives seat 5, and non-numeric text makes Convert.ToInt32 throw before anything runs.
            int seatId = 1;
            if (!string.IsNullOrEmpty(seatIdText))
            {
                seatId = Convert.ToInt32(seatIdText);
            }

            if (seatId == 0)
            {
                seatId = 1;
            }
            
            TriggerAnim(triggerName, seatId);
            // The dialog closes after the trigger, whichever path TriggerAnim took.
            Close();
        }

        // 邀约表现 测试一键二角色 按钮
        private void OnClickBtnTestRoleInvite(int condId, object obj)
        {
            var gamingDlg = DlgWkGaming._ins;
            // This works only while the gaming dialog is open; otherwise nothing happens and no
            // toast is shown. This dialog stays open in both cases.
            if (gamingDlg.m_OnOpen)
            {
                // Each click flips the flag, so two clicks restore the previous value, and the
                // toast reports the new state.
                gamingDlg.EnableTestRoleInvite = !gamingDlg.EnableTestRoleInvite;
                if (gamingDlg.EnableTestRoleInvite)
                {
                    CommonUIUtils.ShowToast("开启邀约表现测试");
                }
                else
                {
                    CommonUIUtils.ShowToast("关闭邀约表现测试");
                }
            }
        }

        public void SetDebugList1()
        {
            //设置按钮
            Utils.ClearChild(contentTrans1);

            // Existing children are removed first, so repeated calls do not stack duplicate
            // buttons.
            foreach (var item in btnsDic)
            {
                //设置按钮列表2
                CreateOneBtn((int) BtnClickID.FUNC,
                    item.Key, item.Value.name, btnItem1, contentTrans1);
            }
        }

        private static void CreateOneBtn(int conId, int id,
            string btnName, GameObject btnItem, Transform parent)
        {
            var btnTrans = UnityEngine.Object.Instantiate(btnItem, parent);
            // The clone is activated explicitly, so it shows whatever the template's active state
            // is.
            btnTrans.SetActive(true);
            var btn = btnTrans.GetComponent<UIButton>();
            // controlID routes the click to OnClickFuncBtn, and value carries the dictionary key
            // back as that handler's object argument.
            btn.controlID = conId;
            btn.value = id;
            var item = btnTrans.GetComponent<UIItem>();
            // The label is the first related object of the clone's UIItem, and a null name gives
            // an empty label.
            item.relatedGameObject[0].GetComponent<UIText>().SetText(btnName ?? "");
        }

        private static int curClickBtnId;

        private void OnClickFuncBtn(int conId, object obj)
        {
            // A value that is not a key of btnsDic is ignored.
            int index = Convert.ToInt32(obj);
            curClickBtnId = index;
            if (btnsDic.TryGetValue(index, out var info))
            {
                info.action();
            }
        }

        //关闭
        private static void CloseView()
        {
            // The static preset methods have no instance, so they close the dialog through the
            // shared _ins.
            _ins.Close();
        }

        private void TriggerAnim(string triggerName, int seatId = 1)
        {
            // An empty name does nothing here; OnClickBtnTriggerAnim already replaces it with
            // "stand".
            if (string.IsNullOrEmpty(triggerName))
            {
                return;
            }
            // In the GAME state the player at that seat is animated directly, and nothing happens
            // if no player is found. In any other state the request goes out as a
            // "DebugTriggerAnim" event with the name and then the seat id, for whichever listener
            // handles it.
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                var player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
                if (player != null)
                {
                    player.DebugTriggerAnim(triggerName);
                }
            }
            else
            {
                //派发事件
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("DebugTriggerAnim", new object[]
                {
                    triggerName, seatId
                });
            }
        }

        #endregion

        #region 测试特效(技能)

        //使用用测试数据测试技能
        // player1 自爆
        private static void PlaySkill_1()
        {
            // Preset: skill 30012 cast by seat 1 on itself. It uses the same parse, log and
            // dispatch steps as OnClickBtnConfirm and closes afterwards.
            var msg = MakeMsg(
                "{\"desc\": \"备注\",\"skillID\": 30012,\"casterSeatID\": 1,\"targetSeatID\":[1],\"param\": \"\",\"campType\": 3,\"identityType\": 3}");
            if (msg != null)
            {
                string strDebugInfo = $"Debug use skill, skillID : {msg.SkillID} casterSeatId :" +
                                      $"{msg.SeatID} targetSeatId :{msg.TargetSeatID}  " +
                                      $" campType :" +
                                      $"{msg.CampType} identityType :{msg.IdentityType} param :{msg.Param} strInfo :" +
                                      $"{msg.StrInfo}";
                Debugger.Log(strDebugInfo);
                IxsaRa.Singleton<SkillMod>.Inst.OnSCUseSkillResponse(msg);
            }
            CloseView();
        }

        //测试指向技能  player1  袭击
        private static void PlaySkill_2()
        {
            // Preset: skill 35058 from seat 1 on seat 4.
            var msg = MakeMsg(
                "{\"desc\": \"袭击\",\"skillID\": 35058,\"casterSeatID\": 1,\"targetSeatID\":[4],\"param\": \"\",\"campType\": 3,\"identityType\": 3}");
            if (msg != null)
            {
                string strDebugInfo = $"Debug use skill, skillID : {msg.SkillID} casterSeatId :" +
                                      $"{msg.SeatID} targetSeatId :{msg.TargetSeatID}  " +
                                      $" campType :" +
                                      $"{msg.CampType} identityType :{msg.IdentityType} param :{msg.Param} strInfo :" +
                                      $"{msg.StrInfo}";
                Debugger.Log(strDebugInfo);
                IxsaRa.Singleton<SkillMod>.Inst.OnSCUseSkillResponse(msg);
            }
            CloseView();
        }

        //双刀  player1
        private static void PlaySkill_3()
        {
            // Preset: skill 35059 from seat 1 on two targets, seats 3 and 4.
            var msg = MakeMsg(
                "{\"desc\": \"双刀\",\"skillID\": 35059,\"casterSeatID\": 1,\"targetSeatID\":[3,4],\"param\": \"\",\"campType\": 3,\"identityType\": 3}");
            if (msg != null)
            {
                string strDebugInfo = $"Debug use skill, skillID : {msg.SkillID} casterSeatId :" +
                                      $"{msg.SeatID} targetSeatId :{msg.TargetSeatID}  " +
                                      $" campType :" +
                                      $"{msg.CampType} identityType :{msg.IdentityType} param :{msg.Param} strInfo :" +
                                      $"{msg.StrInfo}";
                Debugger.Log(strDebugInfo);
                IxsaRa.Singleton<SkillMod>.Inst.OnSCUseSkillResponse(msg);
            }
            CloseView();
        }

        //测试刺杀效果 player 1
        private static void PlaySkill_4()
        {
            // Preset: skill 15141 from seat 1 on seat 4, with param "1".
            var msg = MakeMsg(
                "{\"desc\": \"刺杀\",\"skillID\": 15141,\"casterSeatID\": 1,\"targetSeatID\":[4],\"param\": \"1\",\"campType\": 3,\"identityType\": 3}");
            if (msg != null)
            {
                string strDebugInfo = $"Debug use skill, skillID : {msg.SkillID} casterSeatId :" +
                                      $"{msg.SeatID} targetSeatId :{msg.TargetSeatID}  " +
                                      $" campType :" +
                                      $"{msg.CampType} identityType :{msg.IdentityType} param :{msg.Param} strInfo :" +
                                      $"{msg.StrInfo}";
                Debugger.Log(strDebugInfo);
                IxsaRa.Singleton<SkillMod>.Inst.OnSCUseSkillResponse(msg);
            }
            CloseView();
        }


        //测试圣裁   player 1
        private static void PlaySkill_5()
        {
            // Preset: skill 15022 from seat 1 on seat 1, with param "1".
            var msg = MakeMsg(
                "{\"desc\": \"圣裁\",\"skillID\": 15022,\"casterSeatID\": 1,\"targetSeatID\":[1],\"param\": \"1\",\"campType\": 3,\"identityType\": 3}");
            if (msg != null)
            {
                string strDebugInfo = $"Debug use skill, skillID : {msg.SkillID} casterSeatId :" +
                                      $"{msg.SeatID} targetSeatId :{msg.TargetSeatID}  " +
                                      $" campType :" +
                                      $"{msg.CampType} identityType :{msg.IdentityType} param :{msg.Param} strInfo :" +
                                      $"{msg.StrInfo}";
                Debugger.Log(strDebugInfo);
                IxsaRa.Singleton<SkillMod>.Inst.OnSCUseSkillResponse(msg);
            }
            CloseView();
        }

        #endregion
        
        /// <summary>
        /// JSON shape that MakeMsg reads; each property maps to the key of the same name, and any
        /// other key in the text is ignored.
        /// </summary>
        class UseSkillResponse
        {
            [JsonProperty("skillID")]
            public int skillID { get; set; }

            [JsonProperty("casterSeatID")]
            public int casterSeatID { get; set; }
            
            [JsonProperty("targetSeatID")]
            public List<int> targetSeatID { get; set; }
            
            [JsonProperty("param")]
            public string param { get; set; }
            
            [JsonProperty("campType")]
            public int campType { get; set; }
            
            [JsonProperty("identityType")]
            public int identityType { get; set; }
        }
    }
}
