/*
 * Shows the rewards for a pet task from the PetTaskRewardData given to Open. OnShow clones a
 * hidden item template into the grid once per Award. Each item plays an SVGA animation or loads a
 * GIF, depending on the picture's extension. Five counters each show either their raw value or a
 * capped "w" text taken from MaxMapData. LoadGif resolves redirects with a HEAD request before
 * loading, and AdjustImageSize then scales the image to a fixed width. VerticalScrollViewAnimation
 * scrolls the reward list by easing its vertical position frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GameCode.Scripts.Manager;
using Hall;
using LitJson;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Carries the reward list, five running totals, their caps in MaxMapData, the level used by the
/// lottery-log request and a flag that asks for the scroll animation.
/// </summary>
public class PetTaskRewardData
{
	public List<Award> AwardList;
	public int Diamond;
	public int Fleet;
	public int Giver;
	public int Confess;
	public int Feeding;
	
	public MaxMap MaxMapData;
	public bool IsShowScroolAnim;
	public int Level;
}

public class DlgPetTaskReward : DlgBase
{
		public static DlgPetTaskReward _ins = new DlgPetTaskReward();

		private PetTaskRewardData _petTaskRewardData;
		private GameObject _petRewardItemPrefab;

		private Transform _gridView;

		private UIText _diamondValue;
		private UIText _diamondMaxValue;
		
		private UIText _giverValue;
		private UIText _giverMaxValue;
		
		private UIText _fleetValue;
		private UIText _fleetMaxValue;
		
		private UIText _confessValue;
		private UIText _confessMaxValue;
		
		private UIText _feedingValue;
		private UIText _feedingMaxValue;
		
		
		private UIScrollView _uiScrollView;
		public override void Open(System.Action closeF,Transform trs, object param)
		{
			//界面初始化打开时的逻辑
			if (param!=null) 
			{
				// A parameter of another type leaves the field null, and OnShow then closes the
				// dialog.
				_petTaskRewardData = param as PetTaskRewardData;
			}
			LoadPrefab("DlgPetTaskReward",closeF,trs,"");

			UINameStack.Push(mz_Name);
			TopUIName = UINameStack.Peek();
		}
		
		public override void OnInit(GameObject go)
		{
			GameObject[] relatedGos = m_Dlg.relatedGameObject;
			
			// The relatedGameObject slots are read by fixed index, so the prefab's slot order must
			// match these assignments.
			_petRewardItemPrefab = relatedGos[0];
			_gridView = relatedGos[1].transform;

			_diamondValue = relatedGos[2].GetComponent<UIText>();
			_diamondMaxValue = relatedGos[3].GetComponent<UIText>();
			
			_giverValue = relatedGos[4].GetComponent<UIText>();
			_giverMaxValue = relatedGos[5].GetComponent<UIText>();
			
			_fleetValue = relatedGos[6].GetComponent<UIText>();
			_fleetMaxValue = relatedGos[7].GetComponent<UIText>();
			
			_confessValue = relatedGos[8].GetComponent<UIText>();
			_confessMaxValue = relatedGos[9].GetComponent<UIText>();
			
			_feedingValue = relatedGos[10].GetComponent<UIText>();
			_feedingMaxValue = relatedGos[11].GetComponent<UIText>();
			

			_uiScrollView = relatedGos[12].GetComponent<UIScrollView>();
			
			SetEvent((int)eUIEventType.MouseClick, (int)eUIID.Btn_Close, OnCloseBtnClick);
			SetEvent((int)eUIEventType.MouseClick, (int)eUIID.Btn_Number_500, OnLotteryBtnClick);
		}

		public override void OnShow()
		{
			//界面显示时的逻辑
			base.OnShow();
			LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
			if (_petTaskRewardData == null)
			{
				Close();
				return;
			}
			
			//活动奖励
			for (int i = 0; i < _petTaskRewardData.AwardList.Count; i++)
			{
				Award assetInfo = _petTaskRewardData.AwardList[i];
				// Clones are added to the grid on each OnShow, and nothing here clears the
				// previous ones.
				GameObject go = UnityEngine.Object.Instantiate(_petRewardItemPrefab, _gridView, false);
				go.SetActive(true);
				UIItem uiItem = go.GetComponent<UIItem>();
				
				UIText titleText = uiItem.relatedGameObject[1].GetComponent<UIText>();
				UIText titleValue = uiItem.relatedGameObject[2].GetComponent<UIText>();
				titleText.SetText(assetInfo.title);
				titleValue.SetText("数量: " + assetInfo.left);
				// A high value of 1 turns on the extra highlight animation in slot 4; any other
				// value hides it.
				if (assetInfo.high==1)
				{
					uiItem.relatedGameObject[4].gameObject.SetActive(true);
					uiItem.relatedGameObject[4].GetComponent<SvgaComponent>()
						.PlaySvga("https://assets.example/activity/f55159129d6a75c7aee449aa1dd2665d.svga");
				}
				else
				{
					uiItem.relatedGameObject[4].gameObject.SetActive(false);
				}
				
                
				// SVGA pictures hide the static image in slot 0 and play in slot 3, while every
				// other URL is loaded as a GIF into slot 0 by a coroutine.
				if (assetInfo.pic.EndsWith(".svga"))
				{
					SvgaComponent svga = uiItem.relatedGameObject[3].GetComponent<SvgaComponent>();
					svga.gameObject.SetActive(true);
					uiItem.relatedGameObject[0].SetActive(false);
					svga.PlaySvga(assetInfo.pic);
				}
				else
				{
					// The coroutine runs on UIManager.instance rather than on this dialog.
					UIManager.instance.StartCoroutine(LoadGif(uiItem.relatedGameObject[0].GetComponent<UIImage>(),assetInfo.pic));
				}
			}
			
			//最大值
			if (_petTaskRewardData.Diamond < _petTaskRewardData.MaxMapData.diamond)
			{
				_diamondValue.gameObject.SetActive(true);
				_diamondValue.SetText(_petTaskRewardData.Diamond.ToString());
			}
			else
			{
				_diamondValue.gameObject.SetActive(false);
				_diamondMaxValue.gameObject.SetActive(true);
				
				_diamondMaxValue.SetText(string.Format("{0}w(已达最大值)",_petTaskRewardData.MaxMapData.diamond/10000));
			}
			
			if (_petTaskRewardData.Giver < _petTaskRewardData.MaxMapData.giver)
			{
				_giverValue.gameObject.SetActive(true);
				_giverValue.SetText(_petTaskRewardData.Giver.ToString());
			}
			else
			{
				_giverValue.gameObject.SetActive(false);
				_giverMaxValue.gameObject.SetActive(true);
				
				_giverMaxValue.SetText(string.Format("{0}w(已达最大值)",_petTaskRewardData.MaxMapData.giver/10000));
			}
			
			if (_petTaskRewardData.Fleet < _petTaskRewardData.MaxMapData.fleet)
			{
				_fleetValue.gameObject.SetActive(true);
				_fleetValue.SetText(_petTaskRewardData.Fleet.ToString());
			}
			else
			{
				_fleetValue.gameObject.SetActive(false);
				_fleetMaxValue.gameObject.SetActive(true);
				
				_fleetMaxValue.SetText(string.Format("{0}w(已达最大值)",_petTaskRewardData.MaxMapData.fleet/10000));
			}
			
			if (_petTaskRewardData.Confess < _petTaskRewardData.MaxMapData.confess)
			{
				_confessValue.gameObject.SetActive(true);
				_confessValue.SetText(_petTaskRewardData.Confess.ToString());
			}
			else
			{
				_confessValue.gameObject.SetActive(false);
				_confessMaxValue.gameObject.SetActive(true);
				
				_confessMaxValue.SetText(string.Format("{0}w(已达最大值)",_petTaskRewardData.MaxMapData.confess/10000));
			}
			
			if (_petTaskRewardData.Feeding < _petTaskRewardData.MaxMapData.feeding)
			{
				_feedingValue.gameObject.SetActive(true);
				_feedingValue.SetText(_petTaskRewardData.Feeding.ToString());
			}
			else
			{
				_feedingValue.gameObject.SetActive(false);
				_feedingMaxValue.gameObject.SetActive(true);
				
				_feedingMaxValue.SetText(string.Format("{0}w(已达最大值)",_petTaskRewardData.MaxMapData.feeding/10000));
			}
			
			
			var rectTransform = _gridView.rectTransform();
			// The grid is rebuilt now so that the scroll view knows its content size before any
			// scroll animation starts.
			LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
			LayoutGroup[] layoutGroups = rectTransform.GetComponentsInChildren<LayoutGroup>();
			if (layoutGroups != null)
			{
				foreach (var item in layoutGroups)
				{
					LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
				}
			}

			if (_petTaskRewardData.IsShowScroolAnim)
			{
				// The scroll eases toward normalized position 0 at speed 8; see SmoothScroll for
				// the per-frame step.
				_uiScrollView.GetComponent<VerticalScrollViewAnimation>().PlayScrollAnimation(0, 8);
			}
		}
		
		void OnCloseBtnClick(int a,object b)
		{
			Close();
			if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
			{
				UINameStack.Pop();
				if (UINameStack.Count > 0)
				{
					TopUIName = UINameStack.Peek();
				}
			}
		}
		
		public override void NativeBackBtnEvent(object b)
		{
			if (TopUIName == mz_Name)
			{
				OnCloseBtnClick(0,null);
			}
		}
		

		void OnLotteryBtnClick(int a,object b)
		{
			// Passes the task level stored in the reward data to the pet module's chat-room
			// lottery-log request.
			IxsaRa.Singleton<TW_PetMod>.Inst.PetGetChatRoomLotteryLog(_petTaskRewardData.Level); 
		}

		private IEnumerator LoadGif(UIImage uiImage,string url)
		{
			// A HEAD request downloads no body, but the request's url after completion shows where
			// any redirect led. The GIF is then loaded from that final address.
			UnityWebRequest request = UnityWebRequest.Head(url);
			yield return request.SendWebRequest();
			if (request.result == UnityWebRequest.Result.Success)
			{
				if (request.url != url)
				{
					Debugger.Log("重定向后的 URL: "+request.url);
					HttpLoad.inst.LoadGif(request.url,uiImage,()=>
					{
						AdjustImageSize(uiImage);
					});
				}
				else
				{
					HttpLoad.inst.LoadGif(url, uiImage,()=>
					{
						AdjustImageSize(uiImage);
					});
					Debugger.Log("没有发生重定向的url:"+url);
				}
			}
			else
			{
				// On failure the original URL is still tried, so an item is never left without a
				// load attempt.
				HttpLoad.inst.LoadGif(url, uiImage,()=>
				{
					AdjustImageSize(uiImage);
				});
				Debugger.LogError("请求失败: " + request.error);
			}
		}

		private void AdjustImageSize(UIImage uiImage)
		{
			// GIF callbacks can arrive after the dialog has closed, and then nothing is resized.
			if (!m_OnOpen)
			{
				return;
			}

			var layoutElement = uiImage.GetComponent<ContentSizeFitter>();
			
			LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
			LayoutGroup[] layoutGroups = uiImage.rectTransform.GetComponentsInChildren<LayoutGroup>();
			if (layoutGroups != null)
			{
				foreach (var item in layoutGroups)
				{
					LayoutRebuilder.ForceRebuildLayoutImmediate(uiImage.rectTransform);
				}
			}
			Debugger.Log("SetPackItemDetailData===:"+uiImage.rectTransform.sizeDelta);
			// The fitter is switched off after measuring, so the explicit size set below is not
			// overwritten on the next layout pass.
			layoutElement.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
			layoutElement.verticalFit = ContentSizeFitter.FitMode.Unconstrained;


			   var size = uiImage.rectTransform.sizeDelta;
                // This keeps the measured aspect ratio at a fixed width of 125: a 200×100 image
                // gives scale 0.5 and becomes 125×62.5.
                var scale = size.y / size.x;
                var newWidth = 125f;
                var newHeight = scale * newWidth;
                
                var maxTempVector = new Vector2(newWidth, newHeight);
                uiImage.rectTransform.sizeDelta = maxTempVector;
		}

}

public class VerticalScrollViewAnimation : MonoBehaviour
{
    private UIScrollView _uiScrollView;  // 引用滚动视图
    /// <summary>
    /// Holds the running scroll so that a new request can stop it and only one scroll runs at a
    /// time.
    /// </summary>
    private Coroutine _scrollCoroutine = null;  // 保存当前的滚动协程

    void Awake()
    {
        _uiScrollView = GetComponent<UIScrollView>();  // 获取滚动视图组件
    }

    // 启动滚动动画(垂直移动)
    public void PlayScrollAnimation(float endPos, float speed)
    {
        // 如果有正在执行的滚动协程，先停止它
        if (_scrollCoroutine != null)
        {
            StopCoroutine(_scrollCoroutine);
        }

        // 启动新的滚动协程
        _scrollCoroutine = StartCoroutine(SmoothScroll(endPos, speed));
    }

    // 平滑滚动协程
    private IEnumerator SmoothScroll(float endPos, float scrollSpeed)
    {
        if (_uiScrollView != null)
        {
            // The short delay gives the layout time to settle before the start position is read.
            yield return new WaitForSeconds(0.2f);
            Debugger.Log("uiScrollView.horizontalNormalizedPosition:" +_uiScrollView.verticalNormalizedPosition+"end pos:"+endPos);

            while (Mathf.Abs(_uiScrollView.verticalNormalizedPosition - endPos) > 0.01f) // 直到滚动接近终点
            {
                // 逐渐改变垂直滚动条位置
                float lerp = Mathf.Lerp(_uiScrollView.verticalNormalizedPosition, endPos, Time.deltaTime * scrollSpeed);
                Debugger.Log("uiScrollView.horizontalNormalizedPosition lerp:"+lerp);
                _uiScrollView.verticalNormalizedPosition = lerp;
                
                // Once the position reaches 0.011 or below, the coroutine stops itself and clears
                // the handle. This cutoff sits near 0, the end position passed by the caller.
                if (_uiScrollView.verticalNormalizedPosition <= 0.011)
                {
                    StopCoroutine(_scrollCoroutine);
                    _scrollCoroutine = null;
                }
                yield return null;  // 等待下一帧
            }
        }
    }
}
