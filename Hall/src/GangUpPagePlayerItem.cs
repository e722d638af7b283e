/*
 * Renders one room entry of the list and handles its join and voice-intro buttons. init must run
 * first: it caches child widgets from fixed slots of the UIItem's relatedGameObject array. SetItem
 * stores the entry and picks one of two layouts: data_type 3 shows description, area and room
 * level, and other types show title, member count, top-right tag and game tags. ClickJoin
 * dispatches on data_type to enter a room, join a fleet or run a game check. The voice button
 * plays the speech clip through AgoraManager, and a timer counts speech_durtion down while voice0
 * and voice1 switch between the idle and playing indicators.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SimpleJSON;
using IxsaRa;
using System;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class GangUpPagePlayerItem : MonoBehaviour
{
	UIButton btn_Volume;
	UIText txt_Volume;
	UIText nickName;
	RectTransform nickRectTransform;
	UIImage flagIcon;
	UIImage headIcon;
	List<GameObject> HeadList = new List<GameObject>();
    List<UIImage> HeadIconList = new List<UIImage>();
	UIText _txtAreaFlag;
	GameObject _FlagItem;
	GameObject _UIPanel_Level;
	UIText _txtFlagItem;
	UIText _txtCountGame;
	UIButton _btnJoin;
	UIButton _btnJoinMask;
	UIText _txtJoin;
	UIText _textDesc;
	UIText _textRoomName;
	GameObject _played;
	GameObject _playerCount;
	UIText _txtPlayerCount;
    GameObject headListObj;
    /// <summary>
    /// Starts as a non-null instance, so OnEnable can read speech_durtion before SetItem runs.
    /// </summary>
    GangUpListItemData data = new GangUpListItemData();
    GmTimer m_Timer;
	/// <summary>
	/// Remaining countdown; it equals speech_durtion while no clip is playing.
	/// </summary>
	int m_ApplayTime;
	GameObject voice0;
	GameObject voice1;

	GameObject _rightTopTag;
	UIImage _rightTopIcon;
	UIText _rightTopText;
	GameObject _soundAni;
	private EnterRoomType enterRoomType;
    Transform defaultHead;
	/// <summary>
	/// Reused items drop any running countdown and return to the idle indicator. The null checks
	/// cover enabling before init has cached voice0 and voice1.
	/// </summary>
	void OnEnable()
	{
		TimerManager.Instance.RemoveTimer(m_Timer);
		m_ApplayTime = data.speech_durtion;
		m_Timer = null;
		if (voice0 != null)
		{
			voice0.SetActive(true);
		}
		if (voice1 != null)
		{
			voice1.SetActive(false);
		}
	}

	void OnDisable()
	{
		TimerManager.Instance.RemoveTimer(m_Timer);
		m_ApplayTime = data.speech_durtion;
		m_Timer = null;
		voice0.SetActive(true);
		voice1.SetActive(false);
	}

	/// <summary>
	/// Passed to PlayEffect as its callback; it resets the countdown to the full duration and
	/// starts the timer that drives OnApplayTimer.
	/// </summary>
	void startPlay(string filepath)
	{
		m_ApplayTime = data.speech_durtion;
		m_Timer = TimerManager.Instance.CreateTimer(TimerType.Realtime, true, 1, OnApplayTimer);
		voice0.SetActive(false);
		voice1.SetActive(true);
	}

	/// <summary>
	/// Works as a toggle for this item's clip. A countdown strictly between 0 and speech_durtion
	/// means playback is in progress, so all effects are stopped and the display resets. Example:
	/// with a duration of 8, a countdown of 5 stops the clip, while 8 starts it. Any other clip
	/// only resets this item's display.
	/// </summary>
	void StartPlayVolume(object b = null)
	{
		TimerManager.Instance.RemoveTimer(m_Timer);
		m_Timer = null;
		if (b.ToString().Equals(data.speech))
		{
			if (m_ApplayTime < data.speech_durtion && m_ApplayTime > 0)
			{
				AgoraManager.inst.StopAllEffects();
				m_ApplayTime = data.speech_durtion;
				voice0.SetActive(true);
				voice1.SetActive(false);
				if (DlgFloat._ins.m_OnOpen)
				{
					AgoraManager.inst.MuteAllRemoteAudioStreams(false);
				}
			}
			else
			{
				AgoraManager.inst.PlayEffect(b.ToString(), 0, true, startPlay, false);
			}
		}
		else
		{
			m_ApplayTime = data.speech_durtion;
			txt_Volume.text = data.speech_durtion + "\'\'";
			voice0.SetActive(true);
			voice1.SetActive(false);
		}
	}

	/// <summary>
	/// Each tick lowers the countdown by one and shows it. For example, 3 goes to 2, 1 and then 0;
	/// at 0 the timer is removed, the full duration label returns, and remote audio is unmuted when
	/// DlgFloat is open.
	/// </summary>
	public void OnApplayTimer()
	{
		if (m_Timer != null && m_ApplayTime > 0)
		{
			m_ApplayTime--;
			if (m_ApplayTime < 0)
			{
				m_ApplayTime = 0;
			}
			txt_Volume.text = m_ApplayTime + "\'\'";
			if (m_ApplayTime == 0)
			{
				if (DlgFloat._ins.m_OnOpen)
				{
					AgoraManager.inst.MuteAllRemoteAudioStreams(false);
				}
				TimerManager.Instance.RemoveTimer(m_Timer);
				m_Timer = null;
				txt_Volume.text = data.speech_durtion + "\'\'";
				voice0.SetActive(true);
				voice1.SetActive(false);
			}
		}
	}
	

	/// <summary>
	/// Slot layout is fixed: 0 head, 1–2 voice button and length, 3 nickname, 5 game icon, 7–15
	/// tags, level, counts, join controls and description, 16 head list, 17–19 player count and
	/// join mask, 20–21 voice indicators, 22 room name, 23–26 top-right tag and sound animation.
	/// </summary>
	public void init()
	{
		HeadList.Clear();
		GameObject[] uis = gameObject.GetComponent<UIItem>().relatedGameObject;
		headIcon = uis[0].GetComponent<UIImage>();
        btn_Volume = uis[1].GetComponent<UIButton>();
        txt_Volume = uis[2].GetComponent<UIText>();
        nickName = uis[3].GetComponent<UIText>();
        nickRectTransform = nickName.transform as RectTransform;
        // The fitter is disabled because SetItem sets the nickname width by hand.
        nickRectTransform.GetComponent<ContentSizeFitter>().enabled = false;
        flagIcon = uis[5].GetComponent<UIImage>();

        _txtAreaFlag = uis[7].GetComponent<UIText>();
        _FlagItem = uis[8];
        _txtFlagItem = uis[9].GetComponent<UIText>();
        _UIPanel_Level = uis[10];
        _txtCountGame = uis[11].GetComponent<UIText>();
        _btnJoin = uis[12].GetComponent <UIButton>();
        _txtJoin = uis[13].GetComponent<UIText>();
        _textDesc = uis[14].GetComponent<UIText>();
        _played = uis[15];
        headListObj = uis[16];
        _playerCount = uis[17];
        _txtPlayerCount = uis[18].GetComponent<UIText>();
        _btnJoinMask = uis[19].GetComponent<UIButton>();

        GameObject[] HeadListObj = uis[16].GetComponent<UIItem>().relatedGameObject;
		voice0 = uis[20];
		voice1 = uis[21];
		_textRoomName = uis[22].GetComponent<UIText>();

        headListObj.SetActive(false);
        for(int i = 0;i <HeadListObj.Length; i++)
        {
            HeadList.Add(HeadListObj[i]);
            HeadIconList.Add(HeadListObj[i].transform.GetChild(0).GetComponent<UIImage>());
		}

		_rightTopTag = uis[23];
		_rightTopIcon = uis[24].GetComponent<UIImage>();
		_rightTopText = uis[25].GetComponent<UIText>();
		_soundAni = uis[26];

        // Placeholder image beside the avatar, shown until the avatar finishes loading.
        defaultHead = headIcon.transform.parent.Find("UIImage");
    }

	/// <summary>
	/// Splits level into groups of five: level % 5 lights the first four icons and slot 4 shows
	/// when level is at least 5. Example: level 7 lights two icons plus slot 4, and level 5 lights
	/// only slot 4.
	/// </summary>
	public void SetRoomLevel(GameObject itemObj, int level)
	{
		GameObject[] uis = itemObj.GetComponent<UIItem>().relatedGameObject;

		int a = level / 5;
		int b = level % 5;
		for (int i = 0; i < 4; i++)
		{
			uis[i].SetActive(b > i);
		}
		uis[4].SetActive(a > 0);
	}
	
	public void SetItem(int index, GangUpListItemData item, EnterRoomType enterRoomType = EnterRoomType.None)
	{
        this.enterRoomType = enterRoomType;
		data = item;
     
        // The placeholder shows first and is hidden by the load callback.
        defaultHead?.gameObject.SetActive(true);
		HttpLoad.inst.LoadGifForAvatar(item.cover_img, headIcon, () =>
		{
            defaultHead?.gameObject.SetActive(false);
        });

		HttpLoad.inst.LoadImage(item.game_icon, flagIcon);

        string nickname = item.intro == null ? "" : item.intro;
        if (!string.IsNullOrEmpty(item.speech))
        {
            btn_Volume.gameObject.SetActive(true);
            btn_Volume.url = item.speech;
            txt_Volume.SetText(item.speech_durtion + "\'\'");
            // Old listeners are removed because the same view is rebound to other entries.
            btn_Volume.RemoveListener();
            // The closure reads data.speech at click time, so it follows the entry bound most
            // recently.
            btn_Volume.AddListener((v) => { StartPlayVolume(data.speech); });
        }
        else
        {
            btn_Volume.gameObject.SetActive(false);
            btn_Volume.RemoveListener();
        }

        nickName.SetText(nickname);
        _played.SetActive(item.played == 1);
        _btnJoin.value = item.id;
        _btnJoin.RemoveListener();
        _btnJoin.AddListener((v) =>
        {
	        ClickJoin();
        });
        _btnJoinMask.value = item.id;
        _btnJoinMask.RemoveListener();
        _btnJoinMask.AddListener((v) =>
        {
	        ClickJoin();
        });
        // Type 3 hides the room-title layout and shows description, area and room level instead.
        if (item.data_type == 3)
        {
            headListObj.SetActive(false);
            _textRoomName.gameObject.SetActive(false);
            _UIPanel_Level.SetActive(false);
            _playerCount.SetActive(false);
            _rightTopTag.SetActive(false);
            _soundAni.SetActive(false);
            _textDesc.gameObject.SetActive(true);
            _txtCountGame.gameObject.SetActive(false);
            _textDesc.SetText(item.roomDesc);
            _txtCountGame.SetText($"{item.number}/{item.totalPlayers}");
            _FlagItem.SetActive(false);
            _txtAreaFlag.SetText(item.area_name);
            // roomLevelInfo is re-parsed from its JSON text, and the level panel only shows when
            // roomLevel is above 0.
            if (item.roomLevelInfo != null)
            {
	            RoomLevelInfoData temp = JsonConvert.DeserializeObject<RoomLevelInfoData>(item.roomLevelInfo.ToString());
	            if (temp != null && Convert.ToInt32(temp.roomLevel) > 0)
                {
		            _UIPanel_Level.SetActive(true);
		            WolfKillRoomLevelHelper.SetRoomLevel(_UIPanel_Level, Convert.ToInt32(temp.roomLevel),
			            Convert.ToInt32(temp.tempStarLevel));
	            }
	            else
	            {
		            _UIPanel_Level.SetActive(false);
	            }
            }
		} 
        else 
        {
            _textRoomName.gameObject.SetActive(true);
            _textDesc.gameObject.SetActive(false);
            _UIPanel_Level.SetActive(false);
            _playerCount.SetActive(false);
            _soundAni.SetActive(true);
			_txtCountGame.gameObject.SetActive(false);

			// The count text shortens the title budget. Example: "3/5" has length 3, so the budget
			// is 12 - 5/2 = 10; "12人" gives 12 - 6/2 = 9.
			string istemnum = string.Empty;
			if (item.number <= item.fleet_num)
			{
				istemnum = string.Format("{0}/{1}", item.number, item.fleet_num);
				_textRoomName.SetText(item.title.FormateConstLengthContent(12 - (istemnum.Length + 2) / 2) ?? "");
			}
			else
			{
				istemnum = string.Format("{0}人", item.number);
				_textRoomName.SetText(item.title.FormateConstLengthContent(12 - (istemnum.Length + 3) / 2) ?? "");
			}
			_txtCountGame.SetText(istemnum);
			if (item.rightTopTag != null)
			{
				RightTopTagData temp = JsonConvert.DeserializeObject<RightTopTagData>(item.rightTopTag.ToString());

				_rightTopTag.SetActive(true);
				GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(temp.icon, _rightTopIcon);
				_rightTopText.SetText(temp.name);
			}
			else
			{
				_rightTopTag.SetActive(false);
			}
			// Only one or two tags change the tag texts; the second tag shows in the extra flag
			// item.
			if (item.game_tag != null)
			{
				if (item.game_tag.Count == 1)
				{
					_FlagItem.SetActive(false);
					_txtAreaFlag.SetText(item.game_tag[0].name);
				}
				else if (item.game_tag.Count == 2)
				{
					_FlagItem.SetActive(true);
					_txtAreaFlag.SetText(item.game_tag[0].name);
					_txtFlagItem.SetText(item.game_tag[1].name);
				}
			}
		}

		if (item.data_type == 2)
		{
			_txtJoin.SetText("上车");
		}
		else
		{
			_txtJoin.SetText("加入");
		}

		// The nickname gets less width, 400 instead of 500, when the top-right tag is visible.
		nickRectTransform.sizeDelta = new Vector2(_rightTopTag.activeSelf ? 400 : 500, nickRectTransform.sizeDelta.y);
	}

	/// <summary>
	/// Type 1 enters room id, type 2 joins the fleet and then enters a room, and type 3 runs a game
	/// check by gameid. For types 1 and 2 the chat room dialog is closed when the target differs
	/// from the current Cid.
	/// </summary>
	void ClickJoin()
	{
		if (data == null)
		{
			return;
		}

		switch (data.data_type)
		{
			case 1:
				if (data.id != Singleton<TW_RoomMod>.Inst.Cid)
				{
					DlgChatRoom._ins.Close();
				}
				Singleton<TW_RoomMod>.Inst.GetRoomInfo(data.id, true, null, false, 0, enterRoomType);
				break;
			case 2:
				if (data.id != Singleton<TW_RoomMod>.Inst.Cid)
				{
					DlgChatRoom._ins.Close();
				}
				Singleton<TW_RoomMod>.Inst.AddFleet(data.id, data.fid, data.fleet_num, data.token.ToString(),
					(json) =>
					{
						JSONNode jsonData = JSON.Parse(json);
						int error = jsonData["error"];
						if (error != 0) // 错误码
						{
							UIHallUtils.ShowToast(jsonData["error_msg"]);

							// Error 5 carries a channel_name in its data, which is used to fetch
							// that channel's info.
							if (error == 5)
							{
								string channel_name = jsonData["data"]["channel_name"];
								Singleton<TW_RoomMod>.Inst.getChanelInfo(channel_name,enterRoomType);
							}
						}
						else
						{
							// A tcid of 0 falls back to the entry's own id as the room to enter.
							int targetId = (data.tcid == 0) ? data.id : data.tcid;
							Debugger.Log("targetId:" + targetId);
							Singleton<TW_RoomMod>.Inst.GetRoomInfo(targetId, true, null, false, 0, enterRoomType);
						}
					},enterRoomType);
				break;
			case 3:
				Singleton<TW_RoomMod>.Inst.GetWKRunGameCheck(data.gameid, 1, "");
				break;
		}
	}

	public void SetEnterLabel(string content)
	{
	}
}	
