/*
 * Dialog for muting a seated player with a reason. Open stores the SeatInfo. OnInit binds events
 * and widgets, shows the player's name, gender icon and seat, and clones a toggle template once
 * for each entry of ReasonNameList into a ToggleGroup. Picking a toggle sets type, and only the
 * reason whose key equals needInputType shows a free-text field. Submit takes either that text or
 * the fixed reason text, refuses an empty result, sends it with the player's user id through
 * RoomMod and closes. Clear resets type and the seat before reuse.
 */
using System.Collections.Generic;
using Common;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 禁言界面
    /// </summary>
    public class DlgWKMutePlayer : DlgBase
    {
        //资源路径
        private const string UIName = "DlgWKMutePlayer";

        //单例模式
        public static readonly DlgWKMutePlayer _ins = new DlgWKMutePlayer();

        #region  ------------ 定义UI的资源 ---------------
        //对应Prefab的名称要对应一致

        private GameObject UIToggle_MutePlayerReason0;
        private GameObject UIImage1;
        private UIImage sexImg;
        private GameObject player_name2;
        private UIText playerNameText;
        private GameObject num3;
        private UIText playerSeatText;
        private GameObject Content4;

        private GameObject UIInputField5;
        private UIInputField descField;

        private SeatInfo _seatInfo;
        private string desc;
        private int type = 0;
        /// <summary>
        /// Keys become toggle values and index the reason text used on submit. Key 2 is the one
        /// that asks for typed input.
        /// </summary>
        private Dictionary<int, string> ReasonNameList = new Dictionary<int, string> { { 0, "贴脸骂人" }, { 1, "恶意游戏" }, { 2, "其他" } };
        private int needInputType = 2;

        #endregion

        /// <param name="closeF"></param>
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                // A param of another type leaves _seatInfo null; InitUI then does nothing and
                // submit sends nothing.
                _seatInfo = param as SeatInfo;
            }
            LoadPrefab(UIName, closeF, trs);
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <param name="go"></param>
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();

            /// 初始化 组件
            InitUIObjs();

            //初始化文本信息
            InitUI();

            // Runs only in OnInit, so toggles are cloned once per loaded prefab and not on every
            // show.
            InitReasonList();
        }


        #region  --------------  界面初始化 --------------
        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnSummitButtonClick);
            // 4000 matches the controlID given to each cloned toggle.
            SetEvent(22, 4000, OnToggleSelectReason);
        }

        /// <summary>
        /// 定义UI的资源
        /// </summary>
        private void InitUIObjs()
        {
            var relObjs = m_Dlg.relatedGameObject;// GameObject[]

            // The toggle at index 0 is only a template to clone; its copies form the list.
            UIToggle_MutePlayerReason0 = relObjs[0];
            UIImage1 = relObjs[1];
            sexImg = UIImage1.GetComponent<UIImage>();
            player_name2 = relObjs[2];
            playerNameText = player_name2.GetComponent<UIText>();
            num3 = relObjs[3];
            playerSeatText = num3.GetComponent<UIText>();
            Content4 = relObjs[4];

            UIInputField5 = relObjs[5];
            descField = UIInputField5.GetComponent<UIInputField>();
        }
        /// <summary>
        /// 此时资源都Load完成 OnInit之后资源中的事件已注册
        /// 可以执行 OnShow
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();

            // Refreshes player fields on each show, since the seat can change between openings.
            InitUI();

            InitEventListener();
        }

        private void InitEventListener()
        {

        }

        #endregion  --------------  界面初始化 --------------

        #region  ---------------  关闭窗体相关

        /// <summary>
        /// 隐藏的时候会调用 
        /// </summary>
        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// /从缓存池里面出来之前执行
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            type = 0;
            _seatInfo = null;
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnToggleSelectReason(int a, object b)
        {
            // b is the toggle's value, which is the reason key.
            type = System.Convert.ToInt32(b);
            UIInputField5.SetActive(type == needInputType);
        }
        //点击提交按钮
        private void OnSummitButtonClick(int a, object b)
        {
            // 先判断状态
            if (type == needInputType)
            {
                // For the free-text reason the typed text is sent as the description.
                desc = descField.text;
            }
            else
            {
                // For a key missing from the dictionary, TryGetValue sets desc to null, so the
                // empty check below stops the submit.
                ReasonNameList.TryGetValue(type, out desc);
            }
            // For example, choosing the free-text reason with a blank field shows a toast and
            // keeps the dialog open.
            if (string.IsNullOrEmpty(desc))
            {
                CommonUIUtils.ShowToast("请对原因进行简短描述");
                return;
            }

            // Without seat info nothing is sent, but the dialog still closes.
            if (_seatInfo != null)
            {
                IxsaRa.Singleton<RoomMod>.Inst.SendMuteInfo(_seatInfo.UserID, desc);
            }
            Close();
        }
        #endregion  ---------------  关闭窗体相关

        private void InitUI()
        {
            if (_seatInfo == null)
            {
                return;
            }

            playerNameText.text = _seatInfo.NickName;
            // Gender 1 gets the male icon; any other value gets the female icon.
            sexImg.SetSprite(_seatInfo.Gender == 1 ? "male" : "female");
            playerSeatText.text = string.Format("{0}号", _seatInfo.SeatID);
        }

        /// <summary>
        /// 初始禁言原因
        /// </summary>
        void InitReasonList()
        {
            UIToggle firstToggle = null;
            var group = Content4.GetComponent<ToggleGroup>();
            foreach (var item in ReasonNameList)
            {
                var obj = GameObject.Instantiate<GameObject>(UIToggle_MutePlayerReason0);
                var cmp = obj.GetComponent<UIToggle>();
                cmp.controlID = 4000;
                cmp.value = item.Key;
                obj.GetComponentInChildren<UIText>().text = item.Value.ToString();
                cmp.group = group;
                // Setting transform.parent keeps the world transform, so the scale is reset to one
                // afterwards to match the parent's local space.
                obj.transform.parent = Content4.transform;
                obj.transform.localScale = Vector3.one;
                cmp.isOn = false;
                if (firstToggle == null) {
                    firstToggle = cmp;
                }
            }
            // All toggles start off and then the first created one is turned on, so the group
            // always begins with one reason selected.
            firstToggle.isOn = true;
            // Shows the input field only if the current type is the free-text reason.
            UIInputField5.SetActive(type == needInputType);
        }
    }
}
