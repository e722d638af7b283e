/*
 * Drives the in-game time and tips UI through inspector-assigned references to day and night time
 * text, tips text, a countdown timer, a carousel text strip, day and night backgrounds and several
 * panels. Every public method returns early when its reference is unassigned, so callers can use
 * it whatever parts a scene wires up. The visibility setters compare activeSelf with the requested
 * value before calling SetActive. SetTimeInfo hands the countdown its duration and callbacks.
 * SetTimeCount then asks the audio module, using the timer's Duration, whether to clear the
 * timer's per-count action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
	public class GameTimeContent : MonoBehaviour
	{
		/// <summary>
		/// Gives other code direct access to the bottom tips container, outside the checks in
		/// SetTipsContentVisible.
		/// </summary>
		public GameObject TipsContent { get { return mTipsContent; } }
		
    [SerializeField]
    private GameObject Tips;//委托任务

    [SerializeField]
    private UIText mTimeDayText;

    [SerializeField]
    private UIText mTipsText;

    [SerializeField]
    private GameObject panelTime;

    [SerializeField]
    private UITimeCountDown mTipsTime;

    [SerializeField]
    private GameObject mTipsContent;

    [SerializeField]
    private GameObject mTimeContent;

    [SerializeField]
    private UIText mTimeNightText;

    [SerializeField]
    private UICarouselText rectCarouseText;

    [SerializeField]
    private GameObject imageBgDay;

    [SerializeField]
    private GameObject imageBgNight;

    public void SetDayTextTime(string txtStr)
		{
			if (mTimeDayText == null) return;
			mTimeDayText.SetText(txtStr);
		}

		public void SetNightTextTime(string txtStr)
		{
			if (mTimeNightText == null) return;
			mTimeNightText.SetText(txtStr);
		}

		public void SetTipsText(string txtStr)
		{
			if (mTipsText == null) return;
			mTipsText.SetText(txtStr);
		}

		//将tips居中
		public void SetTipsAnchor()
		{
			if (mTipsText == null) return;
			// Only the alignment changes, and nothing here restores the earlier alignment once it
			// is centred.
			mTipsText.alignment = TextAnchor.MiddleCenter;
		}


		public void SetTimeVisible(bool bValue)
		{
			if (panelTime == null) return;
			// When the panel already matches the requested state, it returns without calling
			// SetActive.
			if (panelTime.activeSelf == bValue) return;
			panelTime.SetActive(bValue);
		}

		// 设置倒计时
		public void SetTimeInfo(float lTime, Action onFinish, Action<float> m_audioAction = null, bool isZeroHide = true)
		{
			if (mTipsTime == null) return;
			// The arguments pass through unchanged; isZeroHide defaults to true and the per-count
			// audio action defaults to null.
			mTipsTime.SetTimer(lTime, onFinish, m_audioAction, isZeroHide);
		}

		//设置倒计时提示
		public void SetTimeCount()
		{
			if (mTipsTime == null) return;
			if (mTipsTime.gameObject == null) return;
			// An inactive countdown object is left as it is, so it keeps whatever per-count action
			// it already has.
			if (!mTipsTime.gameObject.activeSelf) return;

			// The audio module decides from the timer's Duration; the per-count action is set to
			// null only when this returns true.
			if (IxsaRa.Singleton<WkAudioMod>.Inst.IsShowCountDownAudio(mTipsTime.Duration))
			{
				mTipsTime.SetEveryCountAction(null);
			}
		}

		//设置底部聊天显示
		public void SetTipsContentVisible(bool bValue)
		{
			if (mTipsContent == null) return;
			if (mTipsContent.activeSelf == bValue) return;
			mTipsContent.SetActive(bValue);
		}

		//设置顶部时间显示
		public void SetTimeContentVisible(bool bValue)
		{
			if (mTimeContent == null) return;
			if (mTimeContent.activeSelf == bValue) return;
			mTimeContent.SetActive(bValue);
		}

		/// <summary>
		/// 对轮播条进行文本设置
		/// </summary>
		/// <param name="txtStr"></param>
		public void SetCarouseText(string txtStr, bool playEffect = false)
		{
			if (rectCarouseText == null) return;
			rectCarouseText.SetTextStr(txtStr);
			// The text is replaced whether or not the highlight plays.
			if (playEffect)
			{
				rectCarouseText.PlayHighLightEffect();
			}
		}

		/// <summary>
		/// 设置白天背景图是否显示
		/// </summary>
		/// <param name="bValue"></param>
		public void SetImgBgDayVisible(bool bValue)
		{
			if (imageBgDay == null) return;
			if (imageBgDay.activeSelf == bValue) return;
			imageBgDay.SetActive(bValue);
		}
		
		/// <summary>
		/// 设置晚上背景图是否显示
		/// </summary>
		/// <param name="bValue"></param>
		public void SetImgBgNightVisible(bool bValue)
		{
			if (imageBgNight == null) return;
			if (imageBgNight.activeSelf == bValue) return;
			imageBgNight.SetActive(bValue);
		}
		
		/// <summary>
		/// 设置委托任务
		/// </summary>
		/// <param name="bValue"></param>
		public void SetTipsActive(bool bValue)
		{
			if (Tips == null) return;
			if (Tips.activeSelf == bValue) return;
			Tips.SetActive(bValue);
		}
	}
}
