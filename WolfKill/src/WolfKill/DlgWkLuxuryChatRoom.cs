/*
 * Drives a chat-room panel with a host seat, a row of guest seats, a scrolling chat log and a
 * button that leaves the current game for a selected room. OnInit wires the enter button and takes
 * the seats and chat widgets from the dialog's relatedGameObject array by fixed index. OnShow
 * subscribes to the player-info, chat-text and welcome-text events and fills the seats. Each chat
 * event instantiates a prefab into ChatContent, trims the log and moves the scroll view. OnHide
 * unsubscribes, and Clear empties the seat maps and chat list so a later OnInit can rebuild them.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using DG.Tweening;
using GameCode.Scripts.Manager;
using LitJson;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using static ResourceManager;
using static WolfKill.WolfKillGame;
using Object = UnityEngine.Object;
using Random = System.Random;
using IxsaRa;

namespace WolfKill
{
    public class DlgWkLuxuryChatRoom : DlgBase
    {
        public static readonly DlgWkLuxuryChatRoom _ins = new DlgWkLuxuryChatRoom();
        private const string UIName = "DlgWkLuxuryChatRoom";

        //聊天面板
        private GameObject ChatContent;

        private GameObject ChatTextPrefab;
        private GameObject ChatWelComePrefab;
        private GameObject UIButton_EnterRoom;

        private UIScrollView ChatUIScrollView;
        private const string _defaultNameColorWhenSay = "#8382ff";

        private const string _defaultNameColor = "#5768FF";
        protected GameObject m_Mask;

        /// <summary>
        /// Seat objects keyed by seat number: 2 is the host seat and guest seats start at 3.
        /// </summary>
        protected Dictionary<int, GameObject> m_WheatMap = new Dictionary<int, GameObject>();
        /// <summary>
        /// Transforms of the same seats, under the same keys as m_WheatMap.
        /// </summary>
        protected Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();
        /// <summary>
        /// Chat entries in display order, oldest first; SetTextMsg and SetWelcomeMsg keep it to at
        /// most six.
        /// </summary>
        private List<GameObject> ChatList = new List<GameObject>();

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            GameObject[] comps = m_Dlg.relatedGameObject;

            //房主
            m_WheatMap[2] = comps[0];
            wheatPosDic[2] = comps[0].transform;
            // The host seat is stored by indexer, but the guest seats below use Add, which throws
            // on an existing key, so Clear must empty the maps before InitUIObjs runs again.
            m_WheatMap[2].AddComponent<WKChatPlayerItem>().InitRoom();

            var comps2 = comps[1].GetComponent<UIItem>().relatedGameObject;
            for (var i = 0; i < comps2.Length; i++)
            {
                comps2[i].AddComponent<WKChatPlayerItem>().InitRoom();
                // Guest keys follow the host's 2, so child 0 gets key 3 and child 4 gets key 7.
                var index = i + 2 + 1;
                m_WheatMap.Add(index, comps2[i]);
                wheatPosDic[index] = comps2[i].transform;
            }


            // 聊天UI
            m_Mask = comps[2];
            ChatContent = comps[3];
            ChatUIScrollView = comps[4].GetComponent<UIScrollView>();
            ChatTextPrefab = comps[5];
            ChatWelComePrefab = comps[6];
            UIButton_EnterRoom = comps[7];
        }

        /// <summary>
        /// Fills one message header from its UIItem objects: 0 is the VIP icon, 1 the medal
        /// backdrop, 2 the name text and 3 the pendant. The backdrop is only updated while it is
        /// already active, so once an empty medal hides it, later calls on the same object leave it
        /// hidden.
        /// </summary>
        private void SetMsgUserinfo(GameObject item, WK_Userinfo infoData, bool isSpeak,
            bool showPendant, bool usePrefabColor = false)
        {
            var objs = item.GetComponent<UIItem>().relatedGameObject;
            var Vip = objs[0];
            var Backdrop = objs[1];
            var Pendant = objs[3];

            if (Backdrop.activeSelf)
            {
                if (!string.IsNullOrEmpty(infoData.medal))
                {
                    Backdrop.SetActive(true);
                    HttpLoad.inst.LoadGif(infoData.medal, Backdrop.GetComponent<UIImage>());
                }
                else
                {
                    Backdrop.GetComponent<UIImage>().sprite = null;
                    Backdrop.SetActive(false);
                }
            }


            if (!string.IsNullOrEmpty(infoData.vipicon)) HttpLoad.inst.LoadGif(infoData.vipicon, Vip.GetComponent<UIImage>());

            SetNameEffect(objs[2], infoData.color, infoData.nickname, isSpeak, usePrefabColor);

            // The pendant shows only when the caller asks for it and a pendant URL exists;
            // otherwise it is hidden.
            if (showPendant && !string.IsNullOrEmpty(infoData.pendant))
            {
                //头像框
                Pendant.SetActive(true);
                HttpLoad.inst.LoadGif(infoData.pendant, Pendant.GetComponent<UIImage>(),
                    () =>
                    {
                        Pendant.SetActive(true);
                        var image = Pendant.GetComponent<UIImage>();
                        // After the image loads, its width follows the texture's aspect ratio at a
                        // fixed height of 60: a 120x60 texture gives a ratio of 2 and a preferred
                        // width of 120.
                        var propSize = (float) image.sprite.texture.width / image.sprite.texture.height *
                            1f;
                        image.transform.GetComponent<LayoutElement>().preferredWidth = propSize * 60f;
                        image.transform.GetComponent<LayoutElement>().preferredHeight = 60f;
                    });
            }
            else
            {
                Pendant.SetActive(false);
            }
        }

        /// <summary>
        ///     设置名字效果
        /// </summary>
        /// <param name="nameItem">名字控件</param>
        /// <param name="color">名字颜色</param>
        /// <param name="nameStr">名字</param>
        /// <param name="isSpeak">是否正在说话</param>
        /// <param name="usePrefabColor">使用预置文本颜色</param>
        public void SetNameEffect(GameObject nameItem, string color, string nameStr, bool isSpeak,
            bool usePrefabColor = false)
        {
            var uiText = nameItem.GetComponent<UIText>();
            var nameColor = isSpeak ? _defaultNameColorWhenSay : _defaultNameColor;
            var isLuxuryColor = false;
            // An empty color or "#666" gives white, "#ffe14c" also gives white but turns on the
            // color-map material below, and any other value is used as is.
            if (!string.IsNullOrEmpty(color) && color != "#666")
            {
                if (color == "#ffe14c")
                {
                    nameColor = "#FFFFFF";
                    isLuxuryColor = true;
                }
                else
                {
                    nameColor = color;
                }
            }
            else
            {
                nameColor = "#FFFFFF";
            }

            // With usePrefabColor the rich-text color tag is left off, so the text component's own
            // color shows.
            if (usePrefabColor)
                uiText.SetText(nameStr);
            else
                uiText.SetText("<color=" + nameColor + ">" + nameStr + "</color>");
            if (isLuxuryColor)
            {
                // A new material copy is made on each call, so setting _UseColorMap and the
                // keyword changes only this text and not the loaded asset.
                uiText.material = Object.Instantiate(instance.LoadMaterial("UIDefaultExtra", "UIDefaultExtra"));
                if (uiText.material != null)
                {
                    uiText.material.SetInteger("_UseColorMap", 1);
                    uiText.material.EnableKeyword("_USE_COLORMAP");
                }
            }
            else
            {
                uiText.material = null;
            }
        }

        /// <summary>
        /// In a chat entry, object 0 is the sender header, filled as speaking with its pendant, and
        /// object 2 is the message body, with emoji codes converted for TextMeshPro.
        /// </summary>
        private void SetTextMsgItem(GameObject b, WK_TextMsgResponseData data)
        {
            var objs = b.GetComponent<UIItem>().relatedGameObject;
            SetMsgUserinfo(objs[0], data.userinfo, true, true);
            objs[2].GetComponent<UITextMeshPro>().SetText(EmojiHelper.ReplaceEmojiToTMPText(data.message));
        }


        /// <summary>
        /// Handler for WK_UI_CHAT_TEXT; b is expected to be a WK_TextMsgResponseData.
        /// </summary>
        private void SetTextMsg(object b = null)
        {
            // The oldest entry is removed only once the list holds more than five, so the log
            // holds at most six after adding. For example, at six entries, entry 0 is passed to
            // ClearSelf and dropped, and the new entry becomes the sixth.
            if (ChatList.Count > 5)
            {
                ChatList[0].transform.ClearSelf();
                ChatList.RemoveAt(0);
            }


            var item = b as WK_TextMsgResponseData;

            var go = Object.Instantiate(ChatTextPrefab, ChatContent.transform);

            SetTextMsgItem(go, item);
            ChatList.Add(go);
            ResetScrollViewPos();
        }

        /// <summary>
        /// Handler for WK_UI_WELCOME_TEXT: the payload's ToString text fills the welcome prefab's
        /// first related object, and the log is trimmed the same way as in SetTextMsg.
        /// </summary>
        private void SetWelcomeMsg(object b = null)
        {
            if (ChatList.Count > 5)
            {
                ChatList[0].transform.ClearSelf();
                ChatList.RemoveAt(0);
            }

            var go = Object.Instantiate(ChatWelComePrefab, ChatContent.transform);

            go.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UITextMeshPro>().SetText(EmojiHelper.ReplaceEmojiToTMPText(b.ToString()));
            ChatList.Add(go);

            ResetScrollViewPos();
        }

        private void ResetScrollViewPos()
        {
            // The layout is rebuilt at once so the content height already includes the entry just
            // added.
            LayoutRebuilder.ForceRebuildLayoutImmediate(ChatContent.transform.rectTransform());

            // This is the overflow of the content over the viewport: content 900 tall in a 600
            // viewport gives 300, which becomes the content position, while shorter content is
            // pinned at zero.
            var posY = ChatContent.transform.rectTransform().rect.height -
                       ChatUIScrollView.transform.rectTransform().rect.height;

            if (posY > 0)
                ChatUIScrollView.SetContentPos(new Vector2(0, posY));
            else
                ChatUIScrollView.SetContentPos(Vector2.zero);
        }

        /// <summary>
        /// Handler for RefrenshPlayerInfo, also called from OnShow with null. Once
        /// LuxuryChatRoomMod has room info, the mask hides and the enter button appears. Every seat
        /// is then refreshed with its key and with whether the call carried a payload.
        /// </summary>
        private void SetPlayerInfo(object b = null)
        {
            if (Singleton<LuxuryChatRoomMod>.Inst.RoomInfo != null)
            {
                m_Mask.SetActive(false);
                UIButton_EnterRoom.SetActive(true);
            }
            foreach (var index in m_WheatMap.Keys)
                m_WheatMap[index].GetComponent<WKChatPlayerItem>().SetItem(index, b != null);
        }

        private void InitUIEvent()
        {
            SetEvent(10, 800, OnEnterRoomBtnClick);
        }
        
        /// <summary>
        /// Stops voice effects and music, mutes remote audio, drops the socket and closes the main
        /// luxury room dialog. It then writes the room's type id and channel into
        /// AppConst._gameParamInfo before calling StopGame. RoomInfo must be non-null here, and
        /// SetPlayerInfo only shows this button once it is.
        /// </summary>
        private void OnEnterRoomBtnClick(int a,object b)
        {
            AgoraManager.inst.StopAllEffects();
            AgoraManager.inst.StopMusic();
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
            NetManagerUtils.DisConnectSocket();
            DlgWkLuxuryRoom_Main._ins.Close();
            AppConst._gameParamInfo["typeId"] = (JsonData) Singleton<LuxuryChatRoomMod>.Inst.RoomInfo.Typeid;
            AppConst._gameParamInfo["chanelName"] = (JsonData) Singleton<LuxuryChatRoomMod>.Inst.RoomInfo.Channel;
            WolfKillGame.Instance.StopGame();
        }

        /// <summary>
        /// Listeners are added before the first seat refresh and removed again in OnHide.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            SetPlayerInfo();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_UI_CHAT_TEXT", SetTextMsg);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_UI_WELCOME_TEXT", SetWelcomeMsg);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_UI_CHAT_TEXT", SetTextMsg);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_UI_WELCOME_TEXT", SetWelcomeMsg);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Emptying the maps lets InitUIObjs add the same seat keys again without Add throwing.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_WheatMap.Clear();
            wheatPosDic.Clear();
            ChatList.Clear();
        }


        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
    }
}
