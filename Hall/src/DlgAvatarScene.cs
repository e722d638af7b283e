/*
 * Runs a picker for avatar background scenes, shown as a horizontal recycled list of ConfAvatarBG
 * entries sorted by descending order. Each row shows the scene's icon, marks the equipped scene,
 * and shows its name if owned or its price if not. Clicking a row raises and enlarges it, previews
 * the scene through DlgAvatar, and shows either the buy or the change button depending on
 * ownership. Buying or changing sends an HTTP GET with the scene id. On code 0 it updates
 * DlgAvatar's defaultDressData and the rows; any other code shows the server message in DlgTips.
 * Closing restores the equipped scene if a different one was being previewed.
 */
using Common.Config;
using DG.Tweening;
using Sirenix.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This row component raises the selected row by bigHight and scales it to bigSize.
/// </summary>
public class AvatarSceneItem : MonoBehaviour
{
	public float bigSize = 1.0442f;
	public float bigHight = 11.1f;

	public GameObject root;
	public UIImage icon;
	public GameObject choose;
	public UIText itemName;
	public GameObject priceObj;
	public UIText price;

	public UIButton btn;

	public GameObject diamondMod;
	public GameObject coinMod;
	public GameObject xiuTicket;

	public AvatarUILoading loading;

	const float moveDuration = 0.1f;

	/// <summary>
	/// Animates over 0.1 seconds, used when the user clicks a row.
	/// </summary>
	public void SetSelected(bool selected)
	{
		if (selected)
		{
			root.transform.DOLocalMoveY(bigHight, moveDuration);
			root.transform.DOScale(bigSize, moveDuration);
		}
		else
		{
			root.transform.DOLocalMoveY(0, moveDuration);
			root.transform.DOScale(1, moveDuration);
		}
	}

	/// <summary>
	/// SetMod applies only once after each ResetState, jumping straight to the final pose without a
	/// tween, so a recycled row shows the correct state immediately.
	/// </summary>
	bool isInit = true;
	public void SetMod(bool big)
	{
		if (!isInit)
		{
			return;
		}
		isInit = false;

		var pos = root.transform.localPosition;
		pos.y = big ? bigHight : 0;
		root.transform.localPosition = pos;
		root.transform.localScale = Vector3.one * (big ? bigSize : 1);
	}

	/// <summary>
	/// btn.value is set to the list index, so a click reports which entry was chosen. If the scene
	/// has no price info, the currency icons and price text keep whatever they showed before.
	/// </summary>
	public void SetInfo(ConfAvatarBG conf,int index)
	{
		btn.value = index;
		icon.SetSprite(conf.icon);
		choose.SetActive(conf.sn == DlgAvatar._ins.defaultDressData.scene);
		itemName.text = ConfLocalize.Get(conf.background_name).str;
		
		var isUnLock = DlgAvatar._ins.defaultDressData.purchasedSceneList.Any(o => o.sceneSn == conf.sn);
		itemName.gameObject.SetActive(isUnLock);
		priceObj.SetActive(!isUnLock);

		PriceInfo p;
		if (DlgAvatar._ins.GetPriceInfo(conf.sn, out p))
		{
			diamondMod.SetActive(p.currency_type == (int)CurrencyType.diamond);
			coinMod.SetActive(p.currency_type == (int)CurrencyType.coin);
			xiuTicket.SetActive(p.currency_type == (int)CurrencyType.xiuTicket);
			price.text = $"{p.cost}";
		}
	}

	public void ResetState() => isInit = true;
}

public class AvatarSceneUI : MonoBehaviour
{
	public Transform root;
	public UIWrapContent itemListContent;
	public ScrollRect scrollRect;
	public GameObject btnBuy;
	public GameObject btnChange;
}

public class DlgAvatarScene : DlgBase
{
	public static DlgAvatarScene _ins = new DlgAvatarScene();

	float normalY;
	const float moveDuration = 0.2f;

	AvatarSceneUI UI;

	List<ConfAvatarBG> confList;
	ConfAvatarBG cur;

	void OnBtnBuyClick(int a, object b)
	{
		// On success, the returned id is merged into the set of owned ids, which removes
		// duplicates, and the list is rebuilt: owned {1,4} plus 7 gives scenes 1, 4 and 7. The
		// rows, the wallet and the buttons are then refreshed.
		var url = $"{LE_COMMON_API.purchaseSceneUrl}?sceneId={cur.sn}";
		Debugger.Log($"Buy cs\r\n{url}");
		HttpRequestUtil.AsyncGet(url, (str) => {
			Debugger.Log($"Buy sc\r\n{str}");

			var sc = DressDataBase<PurchaseSceneSC>.FromJson(str);
			if (sc.code == 0)
			{
				var tmp = new HashSet<int>();
				tmp.AddRange(DlgAvatar._ins.defaultDressData.purchasedSceneList.Select(o => o.sceneSn));
				tmp.Add(sc.data);
				var listTmp = tmp.Select(o => new SceneItem(o));
				DlgAvatar._ins.defaultDressData.purchasedSceneList = listTmp.ToList();

				UpdateItem();
				DlgAvatar._ins.UpdateWallet(null);
				RefreshBuyBtn(false);

			}
			else
			{
				DlgTips._ins.Open(null, null, sc.message);
			}
		});
	}

	void OnBtnChangeClick(int a, object b)
	{
		var url = $"{LE_COMMON_API.changeSceneUrl}?sceneId={cur.sn}";
		Debugger.Log($"Change scene cs\r\n{url}");
		HttpRequestUtil.AsyncGet(url, (str) => {
			Debugger.Log($"Change scene sc\r\n{str}");

			var sc = DressDataBase<ChangeSceneSC>.FromJson(str);
			if (sc.code == 0)
			{
				// Records the previewed scene as equipped, then asks DlgAvatar to close the
				// picker.
				DlgAvatar._ins.defaultDressData.scene = cur.sn;
				UpdateItem();
				DlgAvatar._ins.CloseAvatarScene();
			}
			else
			{
				DlgTips._ins.Open(null, null, sc.message);
			}

		});
	}

	void OnBtnItemClick(int a, object b)
	{
		// Only rows currently cached in itemDic receive the selection animation.
		var index = Convert.ToInt32(b);
		foreach (var item in itemDic)
		{
			item.Value.SetSelected(item.Key == index);
		}
		cur = confList[index];
		DlgAvatar._ins.ChangeScene(cur);

		UpdateBtnState();
	}

	private void UpdateBtnState()
	{
		// Exactly one of the two buttons is visible: buy while the scene is not owned, change once
		// it is.
		var isUnLock = DlgAvatar._ins.defaultDressData.purchasedSceneList.Any(o => o.sceneSn == cur.sn);
		UI.btnBuy.SetActive(!isUnLock);
		UI.btnChange.SetActive(isUnLock);
	}

	void UpdateItem()
	{
		foreach (var item in itemDic)
		{
			item.Value.SetInfo(confList[item.Key], item.Key);
		}
	}

	/// <summary>
	/// The payload is {index, transform, bag index}. When a transform is reused for a new index,
	/// every old key pointing at the same component is removed first, so each component sits under
	/// only one index.
	/// </summary>
	public void OnItemUpdate(int a, object b)
	{
		object[] bb = b as object[];
		var index_int = (int)bb[0];
		var tgoItem = (Transform)bb[1];
		var index_bag = (int)bb[2];

		AvatarSceneItem item;
		if (!itemDic.TryGetValue(index_int, out item) || item.transform != tgoItem)
		{
			item = tgoItem.GetComponent<AvatarSceneItem>();
			foreach (var key in itemDic.Where(o => o.Value == item).Select(o => o.Key).ToList())
			{
				itemDic.Remove(key);
			}
			itemDic[index_int] = item;
		}
		
		item.SetInfo(confList[index_int], index_int);

		// ResetState comes before SetMod so that each rebinding applies the raised or normal pose
		// again.
		item.ResetState();
		item.SetMod(confList[index_int] == cur);
	}

	float hideY = -750f;

	public void TweenClose()
	{
		if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
		{
			DlgBase.UINameStack.Pop();
			if (DlgBase.UINameStack.Count > 0)
			{
				DlgBase.TopUIName = DlgBase.UINameStack.Peek();
			}
		}

		// This local shadows the cur field and holds the equipped scene id, which is compared
		// against the previewed one.
		var cur = DlgAvatar._ins.defaultDressData.scene;
		if (cur != this.cur.sn)
		{
			DlgAvatar._ins.ChangeScene(ConfAvatarBG.Get(cur));
		}

		DOTween.Sequence()
			.Append(UI.root.DOLocalMoveY(hideY, moveDuration).SetEase(ease))
			.AppendCallback(() =>
			{
				Close();
			})
			.Play()
			;
	}

	public override void NativeBackBtnEvent(object b)
	{
		if (DlgBase.TopUIName == mz_Name)
		{
			TweenClose();
		}
	}

	Ease ease = Ease.Linear;
	public override void Open(Action closeF, Transform trs, object param)
	{
		base.LoadPrefab("DlgAvatarScene", closeF, trs);

		DlgBase.UINameStack.Push(mz_Name);
		DlgBase.TopUIName = DlgBase.UINameStack.Peek();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void OnInit(GameObject Go)
	{
		UI = Go.GetComponent<AvatarSceneUI>();

		SetEvent(10, 300, OnBtnBuyClick);
		SetEvent(10, 301, OnBtnChangeClick);
		SetEvent(10, 302, OnBtnItemClick);
		SetEvent(53, 200, OnItemUpdate);

		confList = ConfAvatarBG.array;
		// Sorts in place by descending order, so orders 1, 5 and 3 become 5, 3 and 1.
		confList.Sort((ConfAvatarBG a, ConfAvatarBG b) =>
		{
			return b.order - a.order;
		});

		UI.root.localPosition = new Vector3(0, hideY, 0);
		UI.root.DOLocalMoveY(normalY, moveDuration).SetEase(ease);
	}

	public override void OnHide(int Code)
	{
		base.OnHide(Code);
	}

	void RefreshBuyBtn(bool setPlayerS = true)
	{
		UpdateItem();
		UpdateBtnState();
	}
	private IEnumerator Func()
	{
		yield return new WaitForEndOfFrame();
		// Scrolls to (index+1)/count, taking one step less in the first half of the list; Count/2
		// is integer division. With 10 scenes, index 2 gives 3, reduced to 2, so 0.2; index 7
		// gives 0.8.
		float currentItem = confList.IndexOf(cur) + 1;
		currentItem = currentItem < confList.Count / 2 ? currentItem - 1 : currentItem;
		var horRate = currentItem / confList.Count;
		UI.scrollRect.horizontalNormalizedPosition = horRate;
	}

	/// <summary>
	/// Maps list index to the row component currently showing it.
	/// </summary>
	Dictionary<int, AvatarSceneItem> itemDic = new Dictionary<int, AvatarSceneItem>();

	public override void OnShow()
	{
		base.OnShow();
		cur = confList.Find(o => o.sn == DlgAvatar._ins.defaultDressData.scene);
		// The cache is emptied before SetDataNum rebinds the rows, so no mappings from a previous
		// showing remain.
		itemDic.Clear();
		UI.itemListContent.SetDataNum(confList.Count, 0, true, true);
		RefreshBuyBtn(true);
		UIManager.instance.StartCoroutine(Func());
	}

}
