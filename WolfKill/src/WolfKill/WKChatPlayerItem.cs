/*
 * Drives one seat widget in a chat room. InitRoom must run first to resolve the child widgets by
 * index from the UIItem's relatedGameObject array. SetItem then binds the seat position to its
 * occupant in LuxuryChatRoomMod.m_WheatList. While enabled, the item listens for charm events and
 * for network message -1000. Each such message checks whether the seated user is speaking and, if
 * so, shows a volume animation that a repeatedly reset 1.6-second timer hides again. m_Pos ties
 * all of these handlers to the same seat.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Selrevio;
using GameCode.Scripts.Manager;
using IxsaRa;

namespace WolfKill
{
	public class WKChatPlayerItem : MonoBehaviour
	{
		/// <summary>
		/// Half-alpha white for the name text of empty seats; occupied seats use _fullColor.
		/// </summary>
		private static Color _transparentColor = new Color(1f, 1f, 1f, 0.5f);
		private static Color _joinColor = new Color(1f, 1f, 1f, 0.5f);
		private static Color _fullColor = Color.white;

		/// <summary>
		/// The seat index, set in SetItem and used as the key into m_WheatList by every handler.
		/// </summary>
		private int m_Pos;

		private UIImage u_Icon;
		private UIText u_Name;
		private UIText u_Charm;
		private GameObject u_CharmContainer;
		private UIImage u_CharmContainerBg;
		private UIImage u_CharmIcon;
		private UIButton u_Btn;
		private GameObject u_Mask;
		private SvgaComponent u_HeadVolume;
		/// <summary>
		/// Hides the volume animation; it is replaced on each speaking check and removed in
		/// OnDestroy.
		/// </summary>
		GmTimer m_VolumeTimer;
		private UIButton u_BtnSingerControl;

		private GameObject u_lcok;
		private GameObject u_Join;
		private GameObject u_loading;
		private GameObject u_Top;       //顶麦

		/// <summary>
		/// When true, CheckAgoraVolume returns at once.
		/// </summary>
		private bool isWaitPos;


		void Awake()
		{
		}

		public void InitRoom()
		{
			// The indices are fixed: 0 icon, 1 name, 2 charm text, 3 button, 4 mask, 6 volume
			// animation, 8 join marker and 9 loading spinner, so the prefab must keep this order.
			var go = gameObject.GetComponent<UIItem>().relatedGameObject;
			u_Icon = go[0].GetComponent<UIImage>();
			u_Name = go[1].GetComponent<UIText>();
			u_Charm = go[2].GetComponent<UIText>();
			// The charm container is the parent of the charm text, and its optional child named
			// "UIImage" is the charm icon.
			u_CharmContainer = u_Charm.transform.parent.gameObject;
			u_CharmContainerBg = u_CharmContainer.GetComponent<UIImage>();
			if (u_CharmContainer.transform.Find("UIImage") != null)
			{
				u_CharmIcon = u_CharmContainer.transform.Find("UIImage").GetComponent<UIImage>();
			}
			
			u_Btn = go[3].GetComponent<UIButton>();
			u_Mask = go[4];

			u_HeadVolume = go[6].GetComponent<SvgaComponent>();

			u_Join = go[8];
			u_Join.GetComponent<UIImage>().color = _joinColor;

			u_loading = go[9];
			// Starts the looping spinner; playRotation skips a transform that is already tweening,
			// so repeated InitRoom calls do not stack tweens.
			playRotation(u_loading.transform);
			AutoSetSvgaSize();
		}

		/// <summary>
		/// A 100-wide avatar gives a 155-wide volume animation.
		/// </summary>
		const float HeadVolumeRatio = 1.55f;//用当前头像控件的宽*此倍率确定音量svga的宽
		const float HeadRatio = 1.28f;
		const float ExpressionRatio = 1.37f;
		
		void AutoSetSvgaSize()
		{
			float iconWidth = u_Icon.rectTransform.rect.width;
			// SetItem's avatar-load callback calls this again once the avatar has arrived.
			u_HeadVolume.Width = iconWidth * HeadVolumeRatio;
		}

		//设置锁麦
		public void SetLockInfo()
		{
			// Shows the lock and hides the join and top markers; when there is no top marker it
			// also hides the charm and the name. Disabling the button makes the seat unclickable.
			Utils.SafeActive(u_lcok, true);
			Utils.SafeActive(u_Join, false);
			Utils.SafeActive(u_Top, false);
			if (u_Top == null)
			{
				u_Charm.transform.parent.gameObject.SetActive(false);
				u_Name.gameObject.SetActive(false);
			}
			u_Btn.enabled = false;
		}

		void OnEnable()
		{
			// Listeners are added here and removed in OnDisable as matching pairs, so a disabled
			// item gets no charm or volume updates.
			LE_Single <LE_Event_Mgr>.Get().AddEvent("WK_UI_SET_CHARM", SetCharmListener);
			AMessageProcess.AddMessageListenerNet(-1000, OnRecvAgoraVolume);
		}

		void OnDisable()
		{
			LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_UI_SET_CHARM", SetCharmListener);
			AMessageProcess.DelMessageListenerNet(-1000, OnRecvAgoraVolume);
		}

		void OnDestroy()
		{
			// Removes the pending hide timer when the item is destroyed.
			TimerManager.Instance.RemoveTimer(m_VolumeTimer);
		}
		private void OnRecvAgoraVolume(NetResponse resp)
		{
			CheckAgoraVolume();
		}

		//检查是否在说话 是显示音量图片
		public void CheckAgoraVolume()
		{
			if(isWaitPos == true)
			{
				return;
			}
			// An empty seat does nothing. The local user is queried with uid 0 rather than its own
			// uid.
			if(IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.m_WheatList.ContainsKey(m_Pos))
			{
				int uid = IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.m_WheatList[m_Pos].uid;
				if (uid == Selrevio.Const.Store.userData.uid)
				{
					if (AgoraManager.inst.GetVolumeByUid(0))
					{
						ShowAgoraVolume();
					}
				}
				else
				{
					if (AgoraManager.inst.GetVolumeByUid(uid))
					{
						ShowAgoraVolume();
					}
				}
			}
		}
		private void ShowAgoraVolume()
		{
			// Without a volume widget, the pending timer is dropped and nothing is shown.
			if(u_HeadVolume == null)
			{
				TimerManager.Instance.RemoveTimer(m_VolumeTimer);
				return;
			}

			Utils.SafeActive(u_HeadVolume.gameObject, true);
			// Playback starts only when the animation is not already playing, so continued speech
			// keeps a single animation running.
			if (!u_HeadVolume.IsPlaying())
			{
				WK_WheatResponse wheatInfo = IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.m_WheatList[m_Pos];
				string svgaPath = "https://media.example/activity/11de423bc0bd6ea9acca4cad510a1fe3.svga";
				u_HeadVolume.PlaySvga(svgaPath, null, 0);
			}
			// Each call replaces the timer, so the 1.6-second hide countdown restarts for as long
			// as speech keeps being detected.
			TimerManager.Instance.RemoveTimer(m_VolumeTimer);
			m_VolumeTimer = TimerManager.Instance.CreateTimer(TimerType.InvokeRepeating, false, 1.6f, delegate
			{
				u_HeadVolume.Pause();
				Utils.SafeActive(u_HeadVolume.gameObject, false);
			});
		}

		private void SetCharmListener(object b = null)
		{
			CharmResponse charmResp = b as CharmResponse;
			// Events for other seats are ignored by comparing positions.
			if (charmResp != null && charmResp.position == m_Pos)
			{
				SetCharmCount(charmResp.position, charmResp.charm);
			}
		}

		private void SetCharmCount(int pos, int num)
		{
		}

		void SetCharmTitle(string title)
		{
		}
		public void SetItem(int pos, bool isOnshow=false, int nameLength=0)
		{
			// The button value carries the seat index so that a click reports this seat.
			m_Pos = pos;
			u_Btn.value = pos;
			// A seat counts as occupied when m_WheatList holds its position as a key.
			bool isWithMeSitting = IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.m_WheatList.ContainsKey(pos);
			Utils.SafeActive(u_Mask, isWithMeSitting);
			Utils.SafeActive(u_HeadVolume, false);
			Utils.SafeActive(u_CharmContainer, true);

			if (isWithMeSitting)
			{
				WK_WheatResponse wheatInfo = IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.m_WheatList[pos];
				if (u_loading != null)
				{
					u_loading.SetActive(true);
					// The icon is cleared and the spinner shown until the avatar-load callback
					// restores white and hides the spinner.
					u_Icon.color = Color.clear;
				}

				Debugger.Log("wheat pos:" + pos + "  avatar:" + wheatInfo.avatar);
				HttpLoad.inst.LoadGifForAvatar(wheatInfo.avatar, u_Icon, () =>
				{
					//房间里用loading悬在头像上的等待界面策略
					if (u_loading != null)
						u_loading.SetActive(false);
					u_Icon.color = Color.white;
					AutoSetSvgaSize();
				});
				// The nickname passes through Utils.SubString with a limit of 8.
				u_Name.SetText(Utils.SubString(wheatInfo.nickname, 8));
				SetCharmCount(pos, wheatInfo.charm);
				if (u_Join != null)
				{
					u_Join.SetActive(false);
				}
				u_Name.color = _fullColor;
			}
			else
			{
				if (u_loading != null)
				{
					u_loading.SetActive(false);
				}
				u_Name.SetText("虚位以待");
				u_Name.color = _transparentColor;
				SetCharmCount(pos, 0);
				// For an empty seat, a small room always shows the join marker; otherwise the
				// marker is shown only when isOnshow is false.
				if (!IxsaRa.Singleton<LuxuryChatRoomMod>.Inst.IsSmallRoom())
				{
					if (!isOnshow)
					{
						u_Join.SetActive(true);
					}
				}
				else
				{
					u_Join.SetActive(true);
				}
			}
		}

		/// <param name="tag">挂在头像节点上的加载时轮动效果</param>
		public void playRotation(Transform tag)
		{
			if(tag == null)
			{
				return;
			}
			// Rotates from 0 to -180 to -360 degrees in two linear 0.5-second steps, looping
			// forever; SetUpdate(true) makes the tween ignore Time.timeScale.
			if (!DG.Tweening.DOTween.IsTweening(tag))
			{
				tag.localRotation = Quaternion.Euler(0, 0, 0);
				Sequence rotateSequence = DOTween.Sequence();
				rotateSequence.Append(tag.DOLocalRotate(new Vector3(0f, 0f, -180f), 0.5f).SetEase(Ease.Linear))
					.Append(tag.DOLocalRotate(new Vector3(0f, 0f, -360f), 0.5f).SetEase(Ease.Linear))
					.SetLoops(-1, LoopType.Restart).SetUpdate(true).Pause().Play();
			}
		}
	}
}
