/*
 * Handles the avatar dialog's scene list, saved-outfit slots and shop previews, and builds the
 * asset list used to dress the 3D role. Button handlers send HTTP requests and pass each raw
 * response on as a named event through LE_Event_Mgr, so the results are handled by listeners
 * rather than here. curDressDic maps each tab to its current part; the save checks, outfit
 * matching and asset loading all read it, and GetLoadPartsList writes shop previews into it.
 * OnInit must run first, because it binds UI and registers the handler ids that the list and
 * button callbacks depend on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using Common.Config;
using SelveVia;
using IxsaRa;
using Random = UnityEngine.Random;

public partial class DlgAvatar : DlgBase
{
	/// <summary>
	/// The selected scene's sn goes into the sceneId query; the response is not parsed here but
	/// dispatched as "PurchaseScene".
	/// </summary>
	private void OnBtnSceneBuyClick(int a, object b)
	{
		var url = string.Format("{0}?sceneId={1}", LE_COMMON_API.purchaseSceneUrl, curSceneConf.sn);
		Debugger.Log("Buy\r\n" + url);
		HttpRequestUtil.AsyncGet(url, string.Empty,
			(str) =>
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PurchaseScene", str);
			},
			null, true, false);
	}

	/// <summary>
	/// Same request shape as the purchase call, against the change-scene endpoint; the result is
	/// dispatched as "ChangeScene".
	/// </summary>
	private void OnBtnChangeClick(int a, object b)
	{
		var url = string.Format("{0}?sceneId={1}", LE_COMMON_API.changeSceneUrl, curSceneConf.sn);
		Debugger.Log("Change\r\n" + url);
		HttpRequestUtil.AsyncGet(url, string.Empty,
			(str) =>
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeScene", str);
			},
			null, true, false);
	}

	/// <summary>
	/// b carries the scene index. Each cached scene item is told whether it is the clicked one,
	/// then curSceneConf is replaced before ChangeScene and UpdateBtnState, both of which read it.
	/// </summary>
	private void OnBtnItemClick(int a, object b)
	{
		int i = Convert.ToInt32(b);
		foreach (var item in itemDic)
		{
			item.Value.SetSelected(item.Key == i);
		}

		curSceneConf = sceneConfList[i];
		var itemData = new ItemData(curSceneConf);
		SetLoadingMode(itemData);
		ChangeScene(curSceneConf);
		UpdateBtnState();
	}

	/// <summary>
	/// b is used directly as an index into saveAvatarDataList, and saveIndex keeps it for later
	/// use; DressCloth then applies that saved outfit.
	/// </summary>
	private void OnBtnSaveItemClick(int a, object b)
	{
		int i = Convert.ToInt32(b);
		saveIndex = i;
		foreach (var item in saveItemDic)
		{
			item.Value.SetSelected();
		}

		var saveData = saveAvatarDataList[i];
		DressCloth(saveData, null);
	}

	private void OnBtnDrawPrizeClick(int a, object b)
	{
		DlgDrawPrize._ins.Open(null, null, null);
	}

	/// <summary>
	/// True when some save matches curDressDic on every tab that save lists; tabs the save does not
	/// list are ignored. For example, a save with tabs 1 and 2 matching the current parts counts as
	/// a match even if tab 3 is also dressed. curDressDic must contain every tab a save lists, or
	/// the indexer throws.
	/// </summary>
	private bool ContainsSave()
	{
		if (saveAvatarDataList == null || saveAvatarDataList.Count < 1)
			return false;
		foreach (var save in saveAvatarDataList)
		{
			var ret = true;
			foreach (var data in save.avatarTabsList)
			{
				if (curDressDic[data.avatarTabsSn].avatarPartSn != data.avatarPartSn)
				{
					ret = false;
					break;
				}
			}

			if (ret)
				return true;
		}

		return false;
	}


	/// <summary>
	/// The network check runs first; the async overload is fire-and-forget, so this handler returns
	/// before the POST completes.
	/// </summary>
	private void OnBtnSaveOperateClick(int a, object b)
	{
		if (this.CheckNetError())
			return;
		OnBtnSaveOperateClick();
	}

	/// <summary>
	/// Three guards run in order: the configured slot limit, a duplicate of an existing save, then
	/// unpaid shop parts still being previewed. Each shows its own tip and stops.
	/// </summary>
	private async void OnBtnSaveOperateClick()
	{
		if (saveAvatarDataList.Count >= ParamUtils.GetInt(5, 0))
		{
			OpenTips(10020028);
			return;
		}

		if (ContainsSave())
		{
			OpenTips(10020029);
			return;
		}

		if (buyDic_typePart.Count > 0)
		{
			OpenTips(10020025);
			return;
		}


		SaveCS save = new SaveCS();
		// Tab key 0 and empty parts (sn 0) are skipped, so only real dressed slots are stored.
		foreach (var item in curDressDic)
		{
			if (item.Key != 0 && item.Value.avatarPartSn != 0)
			{
				save.avatarPartSn.Add(new SaveCS.SaveAvatarVo(item.Key, item.Value.avatarPartSn, item.Value.colorID,
					item.Value.type));
			}
		}


		Debugger.Log("保存装扮\r\n" + LE_COMMON_API.saveAvatarMatching + "\r\n" + save.ToJson());
		// The awaited response string is dispatched unparsed as "SaveAvatarMatching".
		var str = await HttpRequestUtil.POSTAsync(LE_COMMON_API.saveAvatarMatching, save,
			"application/x-www-form-urlencoded");
		LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SaveAvatarMatching", str);
	}

	/// <summary>
	/// b indexes saveAvatarDataList, and its matchingId is appended straight onto the delete URL
	/// with no separator.
	/// </summary>
	private void OnBtnSaveDelClick(int a, object b)
	{
		int i = Convert.ToInt32(b);
		var id = saveAvatarDataList[i].matchingId;
		var url = string.Format("{0}{1}", LE_COMMON_API.deletePlayerAvatarMatching, id);
		Debugger.Log("删除装扮\r\n" + url);
		HttpRequestUtil.AsyncGet(url, string.Empty,
			(str) =>
			{
				LE_Single<LE_Event_Mgr>.Get()
					.DispatchEvent("DeletePlayerAvatarMatching", str);
			},
			null, true, false);
	}

	/// <summary>
	/// Recycled-list callback: objs[0] is the data index and objs[1] the cell. The component is
	/// cached by index the first time it is seen, so OnBtnItemClick and UpdateItem can reach it
	/// through itemDic. SetMod flags the scene the player currently uses.
	/// </summary>
	private void OnSceneItemUpdate(int a, object b)
	{
		var objs = b as object[];
		int i = (int)objs[0];
		var trans = (Transform)objs[1];
		int forItemIdx = (int)objs[2];
		if (!itemDic.TryGetValue(i, out var item))
		{
			item = trans.GetComponent<AvatarSceneItem>();
			itemDic.Add(i, item);
		}

		item.SetInfo(sceneConfList[i], i);
		item.SetMod(defaultDressData.scene == sceneConfList[i].sn);
	}

	/// <summary>
	/// Type cells are not cached. The selected tab stores a deferred OnAvatarTypeClick call for
	/// itself in OnGetConfigInfo and refreshes prices.
	/// </summary>
	private void OnTypeItemUpdate(int a, object b)
	{
		var objs = b as object[];
		int forItemIdx = (int)objs[0];
		var trans = (Transform)objs[1];
		var data = curTabList[forItemIdx];
		var item = trans.GetComponent<AvatarTypeItem>();
		var isSelected = data.sn == curAvatarTabs;
		item.SetItem(data, isSelected, playerSex);
		if (isSelected)
		{
			OnGetConfigInfo = () => { OnAvatarTypeClick(1000, data.sn); };
			InitPrice();
		}
	}

	/// <summary>
	/// Cell 0 is the extra slot that shows the save count; cells 1..n map to saves 0..n-1, which
	/// matches the Count + 1 cells from SetSaveList. With 3 saves there are 4 cells, and cell 2
	/// shows save 1.
	/// </summary>
	private void OnSaveItemUpdate(int a, object b)
	{
		var objs = b as object[];
		int i = (int)objs[0];
		var trans = (Transform)objs[1];
		if (!saveItemDic.TryGetValue(i, out var item))
		{
			item = trans.GetComponent<AvatarSaveItem>();
			saveItemDic.Add(i, item);
		}

		if (i == 0)
		{
			item.SetInfo(saveAvatarDataList.Count);
		}
		else
		{
			i -= 1;
			UI.avatarCapture.GetSprite(item.icon, saveAvatarDataList[i]);
			item.SetInfo(saveAvatarDataList[i], i, IsCurSave(i));
		}
	}

	/// <summary>
	/// Same per-tab rule as ContainsSave, for one save; an index at or past Count returns false.
	/// </summary>
	private bool IsCurSave(int i)
	{
		if (saveAvatarDataList == null || saveAvatarDataList.Count < 1 || i >= saveAvatarDataList.Count)
			return false;
		foreach (var data in saveAvatarDataList[i].avatarTabsList)
		{
			if (curDressDic[data.avatarTabsSn].avatarPartSn != data.avatarPartSn)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns the first save that matches the current outfit, or -1 when none match or the list is
	/// empty.
	/// </summary>
	private int GetSaveIndex()
	{
		if (saveAvatarDataList == null || saveAvatarDataList.Count < 1)
			return -1;
		for (int i = 0; i < saveAvatarDataList.Count; i++)
		{
			if (IsCurSave(i))
				return i;
		}

		return -1;
	}


	/// <summary>
	/// Exactly one of buy and change is shown: buy until the scene's sn appears in
	/// purchasedSceneList, change afterwards.
	/// </summary>
	private void UpdateBtnState()
	{
		bool isHave = _ins.defaultDressData.purchasedSceneList.Any(o => o.sceneSn == curSceneConf.sn);
		UI.btnBuy.SetActive(!isHave);
		UI.btnChange.SetActive(isHave);
	}

	private void UpdateItem()
	{
		foreach (var item in itemDic)
		{
			item.Value.SetInfo(sceneConfList[item.Key], item.Key);
		}
	}

	/// <summary>
	/// Refreshes the cached scene cells before the buttons, so both reflect the same curSceneConf.
	/// </summary>
	private void RefreshBuyBtn(bool setPlayerS = true)
	{
		UpdateItem();
		UpdateBtnState();
	}

	/// <summary>
	/// Waiting for the end of the frame lets the list lay out before the scroll is set. Count / 2
	/// is integer division. With 10 scenes and the current scene at index 2: index = 3, 3 &lt; 5
	/// gives 2, and the position is 0.2. At index 7: index = 8, not below 5, and the position is
	/// 0.8.
	/// </summary>
	private IEnumerator SceneFunc()
	{
		yield return new WaitForEndOfFrame();
		float index = sceneConfList.IndexOf(curSceneConf) + 1f;
		index = index < sceneConfList.Count / 2 ? index - 1f : index;
		float num = index / sceneConfList.Count;
		UI.scrollRect.horizontalNormalizedPosition = num;
	}

	/// <summary>
	/// Scene data is prepared before the default scene is looked up; Find yields null if the
	/// default sn is not in the list. itemDic is cleared because SetDataNum makes the cells
	/// register again through OnSceneItemUpdate.
	/// </summary>
	private void SetSceneItemList()
	{
		PrepareSceneData();
		curSceneConf = sceneConfList.Find(o => o.sn == defaultDressData.scene);
		itemDic.Clear();
		UI.itemListContent.SetDataNum(sceneConfList.Count, 0);
		RefreshBuyBtn();
	}

	private void SetSaveList()
	{
		// One extra cell for the slot at index 0.
		UI.saveItemListContent.SetDataNum(saveAvatarDataList.Count + 1, 0);
	}

	public void ResetSceneItemList()
	{
		foreach (var item in itemDic)
		{
			item.Value.ResetState();
		}
	}


	/// <summary>
	/// The list is chosen with face editing first, then shop mode, then owned tabs. The scroll
	/// position is read before SetDataNum and written back afterwards, so the rebuild keeps the
	/// user's place.
	/// </summary>
	private void InitAvatarTypes()
	{
		curTabList = isEditorFaceMode ? faceTabList : (shopMode ? shopTabList : haveTabList);
		float p = UI.avatarTypeScrollView.horizontalNormalizedPosition;
		UI.avatarTypeContent.SetDataNum(curTabList.Count, curAvatarTabs);
		UI.avatarTypeScrollView.horizontalNormalizedPosition = p;
	}
	/// <summary>
	/// The part list is rebuilt only while it is visible; the wallet is always re-fetched.
	/// </summary>
	private void OnAvatarBuySuccess(object b)
	{
		SetBtnSaveState();
		RefreshAvatarListState();
		if (UI.avatarListContent.gameObject.activeInHierarchy)
		{
			UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId);
		}

		UpdateWallet();
	}

	/// <summary>
	/// A shorter list than buyDic_Parttype means previewed parts were dropped. For each dropped
	/// part, the tabs it occupied get the default part back if one exists; otherwise its prefab is
	/// removed and the tab is set to 0. Example: previewing {A, B} and now given {A}, if B's tab
	/// has default D, the list becomes {A, D}. Makeup parts have no prefab name, so they can only
	/// fall back to a default.
	/// </summary>
	private void ShopListItemClick(object b)
	{
		var newPartIdList = (List<int>)b;
		if (newPartIdList.Count < buyDic_Parttype.Count)
		{
			//之前选中的pattern脱落后
			var delPart = new HashSet<int>(buyDic_Parttype.Keys);
			foreach (var id in newPartIdList)
				delPart.Remove(id);
			foreach (var partId in delPart)
			{
				int[] typeIDs = null;
				string prefabName = null;
				var conf = ConfAvatarParts.Get(partId);
				if (conf != null)
				{
					typeIDs = conf.cloth_type;
					prefabName = conf.prefab_name;
				} else if (ConfMakeup.Get(partId) != null)
				{
					typeIDs = new []{2006};
				}

				if (typeIDs != null)
				{
					foreach (var tabId in typeIDs)
					{
						var matchingPartId = defaultAvatarList.Find(o => o.avatarTabsSn == tabId);
						if (matchingPartId != null)
						{
							newPartIdList.Add(matchingPartId.avatarPartSn);
						}
						else if (!string.IsNullOrEmpty(prefabName))
						{
							UI.role3D.DelParts(new List<string> { prefabName });
							curDressDic[tabId].avatarPartSn = 0;
						}
					}
				}
			}
		}

		SetShopCloth(true, newPartIdList);
	}

	/// <summary>
	/// Loops over a copy of the keys because entries are removed during the loop. The reverse map
	/// entry is removed first, since finding it needs buyDic_Parttype[item].
	/// </summary>
	private void UpdateShopList(object d)
	{
		var data = (List<int>)d;
		if (data == null)
			return;
		foreach (var item in new List<int>(buyDic_Parttype.Keys))
		{
			if (!data.Contains(item))
			{
				buyDic_typePart.Remove(buyDic_Parttype[item]);
				buyDic_Parttype.Remove(item);
			}
		}

		UI.avatarListContent.SetDataNum(itemDataList.Count, curAvatarPartId);
	}

	/// <summary>
	/// Finds the position of curAvatarPartId in itemDataList, or -1 if it is absent.
	/// </summary>
	private void SetAvatarListPos()
	{
		int pos = -1;
		for (int i = 0; i < itemDataList.Count; i++)
		{
			if (itemDataList[i].sn == curAvatarPartId)
			{
				pos = i;
				break;
			}
		}
	}

	private void ResetBlinkNextTime()
	{
		// Schedules the next blink at the real time since startup plus a random delay within the
		// UI's minimum and maximum blink intervals.
		blinkNextTime = Time.realtimeSinceStartup + Random.Range(UI.blinkMinInterval, UI.blinkMaxInterval);
	}

	/// <summary>
	/// param is either a bare AvatarOpenFrom or an object[] whose first element is the source.
	/// Role3DClick also carries the player and room ids, and a shop open carries the preview part
	/// list, from which the sex is derived. Every open except Show pushes the dialog name and makes
	/// it TopUIName.
	/// </summary>
	public override void Open(System.Action closeF, Transform trs, object param)
	{
		LoadPrefab("DlgAvatar", closeF, trs, "");
		leachPageOpenDadian = true;
		if (param is ConstDefine.AvatarOpenFrom)
			avatarOpenFrom = (ConstDefine.AvatarOpenFrom)param;
		else
		{
			var paramArray = (object[])param;
			avatarOpenFrom = (ConstDefine.AvatarOpenFrom)paramArray[0];
			if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.Role3DClick)
			{
				playerID = (int)paramArray[1];
				roomId = (int)paramArray[2];
			}else if (avatarOpenFrom== ConstDefine.AvatarOpenFrom.FromeShopClick)
			{
				previewList = (List<int>)paramArray[1];
				previewSex = GetSexFromPartID(previewList);
			}
		}
		if(avatarOpenFrom!= ConstDefine.AvatarOpenFrom.Show)
		{
            DlgBase.UINameStack.Push(mz_Name);
            DlgBase.TopUIName = DlgBase.UINameStack.Peek();
        }
	}

	/// <summary>
	/// Resets per-open state after the base clear; curIndex returns to -1 and the tip timers are
	/// cleared.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		isFullScreenTimeLine = false;
		isCloseCenter = false;
		isEditorFaceMode = false;
		curAvatarPartId = 0;
		m_CurrentStep = 0;
		stepDatas.Clear();
		curDressDic.Clear();
		ClearBuyData();
		DlgQipaoTips._ins.showTimeDic.Clear();
		OnGetConfigInfo = null;
		lastPartID = 0;
		curIndex = -1;
	}

	public void UpdateWallet(object b = null)
	{
		// Fetches the wallet and dispatches the raw response as "GetWalletUrl"; b is not read.
		string url = LE_COMMON_API.getWalletUrl;
		Debugger.Log("拉取钱包数据\r\n" + url);
		HttpRequestUtil.AsyncGet(url,
			(str) =>
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetWalletUrl", str);
			}
		);
	}

	/// <summary>
	/// Marks diamondRoot for a layout rebuild after the frame ends, so changes made earlier in the
	/// frame are picked up.
	/// </summary>
	IEnumerator SetBg()
	{
		yield return new WaitForEndOfFrame();
		LayoutRebuilder.MarkLayoutForRebuild(UI.diamondRoot);
	}

	/// <summary>
	/// Returns unique prefab names, starting with the face. Shop preview parts overwrite their tabs
	/// in both dic and curDressDic, so curDressDic also ends up holding the previewed parts. Parts
	/// are deduplicated before lookup, so a part that covers two tabs adds its prefab once. A part
	/// contributes only when its first tab has change_type 1.
	/// </summary>
	List<string> GetLoadPartsList(bool useShop = true)
	{
		InitCurDressDic(useShop);
		HashSet<string> assetsList = new HashSet<string>();
		assetsList.Add(CommonUtils.GetAvatarFace(playerSex));
		Dictionary<int, int> dic = new Dictionary<int, int>();
		foreach (var data in curDressDic)
		{
			dic[data.Key] = data.Value.avatarPartSn;
		}

		if (useShop && buyDic_Parttype.Count > 0)
		{
			foreach (var partID in buyDic_Parttype.Keys)
			{
				var conf = ConfAvatarParts.Get(partID);

				if (conf != null)
				{
					foreach (var clothType in conf.cloth_type)
					{
						dic[clothType] = conf.sn;
						curDressDic[clothType].avatarPartSn = conf.sn;
					}
				}
				else
				{
					Debugger.LogError($"ConfAvatarParts Get {partID} == null");
				}
			}
		}

		foreach (var partId in new HashSet<int>(dic.Values))
		{
			var parts = ConfAvatarParts.Get(partId);
			if (parts != null && ConfAvatarTabs.Get(parts.cloth_type[0]).change_type == 1)
			{
				if (!string.IsNullOrEmpty(parts.prefab_name))
				{
					assetsList.Add(parts.prefab_name);
				}
				else
				{
					Debugger.LogError($"ConfAvatarParts {partId} prefab_name==null");
				}
			}
		}

		return assetsList.ToList();
	}

	/// <summary>
	/// Waits for the end of the frame, then gives the asset list and tab data to the role.
	/// </summary>
	IEnumerator Func(List<string> list)
	{
		yield return new WaitForEndOfFrame();
		UI.role3D.SetCharacter(list, avatarTabsList);
	}

	/// <summary>
	/// For each tab that has a default part and change_type 1, this adds that part's prefab, hides
	/// the parts it lists in dis_part, and records the tab with its first colour, or -1 when it has
	/// none.
	/// </summary>
	public void LoadDefaultCloth()
	{
		InitCurDressDic();
		List<string> assetsList = new List<string>();
		assetsList.Add(CommonUtils.GetAvatarFace(playerSex));
		List<AvatarTabData> needAvatarTabDatas = new List<AvatarTabData>();
		ConfAvatarTabs.ForEach(tab =>
		{
			if (ContainDefaultPartID(tab.sn) && tab.change_type == 1)
			{
				var parts = ConfAvatarParts.Get(GetDefaultPartID(tab.sn));
				assetsList.Add(parts.prefab_name);
				UI.role3D.AddHideList(parts.dis_part.ToList());
				DelShowPartWhenLoad(parts.dis_part.ToList());
				needAvatarTabDatas.Add(new AvatarTabData(tab.sn, parts.sn,
					parts.change_color.Length > 0 ? parts.change_color[0] : -1, 1));
			}
		});
		UI.role3D.SetModelRes(avatarBodyRes, needAvatarTabDatas, assetsList);
	}


	/// <summary>
	/// A configured character part takes precedence and skips outfit loading entirely.
	/// loadDefaultMode applies once: it is cleared, and the load goes through the deferred
	/// coroutine. Otherwise the callback makes curDressDic match the parts actually loaded, and
	/// tabs missing from the result are set to 0. The loops only change part values, not dictionary
	/// entries, so writing during the enumeration is allowed.
	/// </summary>
	private void SetAvatar()
	{
		if (defaultDressData.characterPartId != 0)
		{
			var characterPart = ConfAvatarCharacter.Get(defaultDressData.characterPartId);
			if (characterPart != null)
			{
				SetCharacter(characterPart);
				return;
			}
		}
		List<string> assetsList = GetLoadPartsList();
		if (loadDefaultMode)
		{
			loadDefaultMode = false;
			UIManager.instance.StartCoroutine(Func(assetsList));
			return;
		}

		UI.role3D.SetModelRes(avatarBodyRes, avatarTabsList, assetsList, true, (data) =>
		{
			List<int> needResetTabList = new List<int>();
			foreach (var curData in curDressDic)
			{
				if (data.ContainsKey(curData.Key))
				{
					curDressDic[curData.Key].avatarPartSn = data[curData.Key];
				}
				else
				{
					needResetTabList.Add(curData.Key);
				}
			}

			foreach (var key in needResetTabList)
			{
				curDressDic[key].avatarPartSn = 0;
			}
		});
	}

	/// <summary>
	/// Like SetAvatar, but it loads from curDressDic's values instead of avatarTabsList. It applies
	/// the default scene on both paths.
	/// </summary>
	private void SetOrgAvatar(bool isShop)
	{
		List<string> assetsList = GetLoadPartsList(isShop);
		if (loadDefaultMode)
		{
			loadDefaultMode = false;
			UIManager.instance.StartCoroutine(Func(assetsList));
		}
		else
		{
			var dataList = curDressDic.Values.ToList();
			UI.role3D.SetModelRes(avatarBodyRes, dataList, assetsList, true,
				(data) =>
				{
					List<int> needResetTabList = new List<int>();
					foreach (var curData in curDressDic)
					{
						if (data.ContainsKey(curData.Key))
						{
							curDressDic[curData.Key].avatarPartSn = data[curData.Key];
						}
						else
						{
							needResetTabList.Add(curData.Key);
						}
					}

					foreach (var key in needResetTabList)
					{
						curDressDic[key].avatarPartSn = 0;
					}
				});
		}

		ChangeScene(Common.Config.ConfAvatarBG.Get(defaultDressData.scene));
	}


	private void Role3DClickEvent()
	{
		// Only these open sources, or the all-UI flag, turn a click on the role into the
		// full-screen toggle.
		if (avatarOpenFrom == ConstDefine.AvatarOpenFrom.AddButton ||
		    avatarOpenFrom == ConstDefine.AvatarOpenFrom.KeyEvent ||
		    avatarOpenFrom == ConstDefine.AvatarOpenFrom.StateMachine ||
		    avatarOpenFrom == ConstDefine.AvatarOpenFrom.StartLocalGame || isOpenAllUI)
			OnFullScreenBtnClick(6, null);
	}

	#region

	/// <summary>
	/// Returns true as soon as any needed asset is not on disk. Building the list also writes shop
	/// previews into curDressDic.
	/// </summary>
	private bool CheckNeedLoadDefault()
	{
		List<string> list = GetLoadPartsList();
		if (list != null)
		{
			foreach (string text in list)
			{
				if (!ResourceManager.instance.IsAssetsOnDisk(text))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// skipLoadLink suppresses exactly one call. Scene elements are keyed by name with "(Clone)"
	/// removed so that they match prefab_name. A suit id expands to its parts; any other id is
	/// treated as a single part. For each part, the first link config whose root exists is loaded,
	/// and starting a new load clears the previous linkLoader.
	/// </summary>
	private void LoadClothLink(int id)
	{
		if (characterElement == null)
			return;
		if (skipLoadLink)
		{
			skipLoadLink = false;
			return;
		}

		CharacterElement[] array =
			UnityEngine.Object.FindObjectsOfType<CharacterElement>();
		if (array == null || array.Length < 1)
			return;
		Dictionary<string, GameObject> dic = new Dictionary<string, GameObject>();
		foreach (var ele in array)
		{
			var name = ele.name.Replace("(Clone)", string.Empty);
			dic[name] = ele.gameObject;
		}

		List<int> dataList = new List<int>();
		ConfSuit confSuit = ConfSuit.Get(id);
		if (confSuit != null)
			dataList.AddRange(confSuit.avatarparts_list);
		else
			dataList.Add(id);
		Transform link = null;
		foreach (int partId in dataList)
		{
			ConfAvatarParts conf = ConfAvatarParts.Get(partId);
			if (conf != null && conf.avatar_link_id != null && conf.avatar_link_id.Length > 0)
			{
				for (int i = 0; i < conf.avatar_link_id.Length; i++)
				{
					var linkConf = ConfAvatarLink.Get(conf.avatar_link_id[i]);
					if (linkConf == null)
						continue;
					// A link needs a root name, a prefab and exactly three angle values, or it is
					// skipped.
					if (string.IsNullOrEmpty(linkConf.root_name) || string.IsNullOrEmpty(linkConf.prefab_name) ||
					    linkConf.angle.Length != 3)
					{
						Debugger.LogError($"ConfAvatarLink {linkConf.sn} error");
						continue;
					}

					if (characterElement.ChildTrans.TryGetValue(linkConf.root_name, out link) && link != null)
					{
						if (linkLoader != null)
						{
							linkLoader.Clear();
							linkLoader = null;
						}

						var linkRoot = link;
						linkLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, linkConf.prefab_name,
							linkConf.prefab_name, obj =>
							{
								if (obj == null)
								{
									Debugger.LogError($"ConfAvatarLink {linkConf.prefab_name} error");
									return;
								}

								// The loaded object is attached under the root bone with the
								// configured rotation, zero offset and unit scale. A DestroyAction
								// on the part's object is given a reference to it.
								var robj = obj as GameObject;
								robj.transform.parent = linkRoot;
								robj.transform.localEulerAngles =
									new Vector3(linkConf.angle[0], linkConf.angle[1], linkConf.angle[2]);
								robj.transform.localPosition = Vector3.zero;
								robj.transform.localScale = Vector3.one;
								if (dic.ContainsKey(conf.prefab_name) && dic[conf.prefab_name] != null)
								{
									dic[conf.prefab_name].AddComponent<DestroyAction>().obj = robj;
								}
							}, null);

						break;
					}
				}
			}
		}
	}

	public void LoadPlayerMode()
	{
		// Fetches another player's outfit using avatarPlayerID; the response is dispatched as
		// "GetPlayerData".
		var url = string.Format("{0}?toUserId={1}", LE_COMMON_API.getPlayerDataUrl, avatarPlayerID);
		Debugger.Log("拉取玩家装扮\r\n" + url);
		HttpRequestUtil.AsyncGet(url, string.Empty,
			(str) =>
			{
				LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetPlayerData", str);
			}
			, null, true);
	}

	private void OnNetCheck()
	{
		// Dispatches 0 when no network is reachable and 1 otherwise.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			LE_Single<LE_Event_Mgr>.Get()
				.DispatchEvent("CheckNetState", 0);
			return;
		}

		LE_Single<LE_Event_Mgr>.Get()
			.DispatchEvent("CheckNetState", 1);
	}

	#endregion

	public override void OnInit(GameObject Go)
	{
		PrepareSuitData();
		// defaultDressData stays null until player data arrives; the first related panel root
		// holds the tips.
		defaultDressData = null;
        changeInterval = ParamUtils.GetFloat(1, 0f);
        var root = m_Dlg.relatedChildPanelRoots;
        qipaoRoot = root[0];

        UI = Go.GetComponent<AvatarUI>();
		UI.u_Role3D.clickEvent = Role3DClickEvent;
		// Each handler is bound to a numeric id that the prefab's controls use. Ids 1000 and 1100
		// share the full-screen toggle.
		SetEvent(10, -1, OnCloseButtonClick);
		SetEvent(10, 100, OnAvatarTypeClick);
		SetEvent(53, 200, OnItemUpdate);
		SetEvent(22, 300, OnChangeTogClick);
		SetEvent(22, 400, OnChangeShopHaveClick);
		SetEvent(10, 500, OnBtnBackClick);
		SetEvent(10, 600, OnBtnNextClick);
		SetEvent(10, 666, OnBtnResetClick);
		SetEvent(10, 700, OnBtnSexClick);
		SetEvent(10, 800, OnItemClick);
		SetEvent(10, 900, OnBtnSaveClick);
		SetEvent(10, 901, OnBtnBuyClick);
		SetEvent(10, 902, OnBtnSendGiftClick);
		SetEvent(10, 1000, OnFullScreenBtnClick);
		SetEvent(10, 1100, OnFullScreenBtnClick);
		SetEvent(10, 1200, OnBtnColorClick);
		SetEvent(10, 1601, AvatarMoneyBar.OnAddDiamondClick);
      SetEvent(10, 1602, AvatarMoneyBar.OnAddXiuCoinClick);
      SetEvent(10, 1603, AvatarMoneyBar.OnAddCoinClick);
		SetEvent(10, 801, OnItemRecycleShopClick);
		SetEvent(10, 802, OnItemGiveClick);
		SetEvent(10, 803, OnItemRecycleGiftClick);
		SetEvent(10, 804, OnCharacterItemRecycleClick);
		SetEvent(10, 805, OnCharacterItemGiveClick);
		SetEvent(10, 806, OnCharacterItemRecycleGiftClick);
		SetEvent(10, 9800, OnSelectItemClick);
		SetEvent(53, 9200, OnSelectItemUpdate);
		SetEvent(10, 899, OnBtnBuyClick_select);
		SetEvent(10, 9900, OnBtnUseClick_select);
		SetEvent(10, 9901, OnBtnFreeGet);
      SetEvent(10, 9902, OnBtnactivityGet);

        UI.role3D.onModelLoaded = OnModelLoaded;
		UI.role3D.onAllPartLoadOK = OnAllPartLoadOK;
		UI.role3D.onPartLoadedFunc = OnPartLoadedFunc;
		
		// Both roots get the same uniform scale, so the role and the stage stay proportional.
		UI.objRoot.localScale = new Vector3(133.4f, 133.4f, 133.4f);
		UI.stageRoot.localScale = new Vector3(133.4f, 133.4f, 133.4f);
		
        SetEvent(10, 303, OnBtnSceneBuyClick);
		SetEvent(10, 301, OnBtnChangeClick);
		SetEvent(10, 302, OnBtnItemClick);
		SetEvent(53, 306, OnSceneItemUpdate);
		
		
		SetEvent(10, 304, OnBtnSaveItemClick);
		SetEvent(10, 305, OnBtnSaveOperateClick);
		
		SetEvent(53, 307, OnSaveItemUpdate);
		SetEvent(10, 308, OnBtnSaveDelClick);
		
		SetEvent(53, 309, OnTypeItemUpdate);
		
		SetEvent(10, 1001, OnBtnDrawPrizeClick);
	}
}
