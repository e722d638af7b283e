/*
 * Shows an invitation from another user to join an audio team, with the inviter's head image,
 * gender and nickname. Open takes a DlgWkAudioTeamInviteData. If the window is already open,
 * OnShow redraws the same nodes from the new data; otherwise the prefab is loaded. Confirm and
 * cancel both send an answer to WkRoomAudioTeamMod and then close.
 */
using System;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
	public class DlgWkAudioTeamInvite : DlgBase
	{
		// 窗口可用的数据
		private DlgWkAudioTeamInviteData inviteData;

		// 节点
		private UIImage _icon;
		private GameObject _loadingObj;
		private UIImage _gender;
		private UIText _userName;

		public override void Open(Action closeF, Transform trs, object param)
		{
			inviteData = param as DlgWkAudioTeamInviteData;

			if (inviteData == null)
			{
				return;
			}
			
			// When already open, the prefab is not reloaded; OnShow refills the existing nodes
			// with the new invite.
			if (m_OnOpen)
			{
				// 当前窗口是打开状态，重新初始化一遍窗口
				OnShow();
			}
			else
			{
				LoadPrefab("DlgWkAudioTeamInvite", closeF, trs);
			}
		}

		public override void Clear()
		{
			base.Clear();
		}

		public override void OnInit(GameObject Go)
		{
			GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
			// Slots 0–3 of relatedGameObject must hold the icon, loading spinner, gender image and
			// name text, in that order.
			_icon = relatedGameObject[0].GetComponent<UIImage>();
			_loadingObj = relatedGameObject[1];
			_gender = relatedGameObject[2].GetComponent<UIImage>();
			_userName = relatedGameObject[3].GetComponent<UIText>();
			
			// 监听事件
			SetEvent(10, 1, OnCloseBtnClick);
			SetEvent(10, 200, OnTwoCancelBtnClick);
			SetEvent(10, 300, OnTwoConfirmBtnClick);
		}

		public override void OnShow()
		{
			base.OnShow();
			SetInfo();
		}

		public void SetInfo()
		{
			ShowIcon(inviteData.inviteUser.HeadImg);
			ShowUserInfo(inviteData.inviteUser.Nickname, inviteData.inviteUser.Gender);
		}

		private void OnCloseBtnClick(int a, object b)
		{
			Close();
		}

		private void OnTwoConfirmBtnClick(int a, object b)
		{
			// Accepting sends true with the inviter's user id and the current room id as a string;
			// cancel sends false the same way, and the close button sends no answer.
			Singleton<WkRoomAudioTeamMod>.Inst.CswwroomAudioTeamInviteAnswer(true, inviteData.inviteUser.UserId, Singleton<RoomMod>.Inst.RoomID.ToString());
			Close();
		}

		private void OnTwoCancelBtnClick(int a, object b)
		{
			Singleton<WkRoomAudioTeamMod>.Inst.CswwroomAudioTeamInviteAnswer(false, inviteData.inviteUser.UserId, Singleton<RoomMod>.Inst.RoomID.ToString());
			Close();
		}
		
		private void ShowIcon(string url)
		{
			if (_loadingObj != null)
			{
				CommonUIUtils.PlayRotation(_loadingObj.transform);
				_loadingObj.SetActive(true);

			}

			// Resetting to the placeholder sprite and clearing the gif content keeps the previous
			// picture from showing while the new one loads; the spinner is hidden in the load
			// callback.
			_icon.SetSprite("transparent_picture_wk");
			_icon.GetComponent<GifTextureContent>().Clear();
			HttpLoad.inst.LoadGif(url, _icon, () =>
			{
				if (_loadingObj != null)
				{
					_loadingObj.SetActive(false);
				}
			});
		}
		
		private void ShowUserInfo(string name, int gender)
		{
			// Gender 1 shows the male sprite; any other value, including 0, shows the female one.
			_gender.SetSprite(gender == 1 ? "male" : "female");
			_userName.SetText(name);
		}

		public static DlgWkAudioTeamInvite _ins = new DlgWkAudioTeamInvite();
	}
}
