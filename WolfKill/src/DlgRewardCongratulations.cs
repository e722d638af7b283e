/*
 * Shows a pop-up dialog listing one to six rewards, each as an animated icon with a count. Open
 * stores the list passed as param on the shared static instance and loads the dialog prefab.
 * OnInit binds the object references and the gray-mask close click, and starts the pop-in scale.
 * OnShow picks one of three pre-built layouts by list size and fills it by cloning one reward
 * prefab per entry. The list stays on the instance between openings, so an Open with a null param
 * reuses the list stored before.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;


/// <summary>
/// Data for one reward cell: Url goes to HttpLoad.LoadGif for the icon, and Num is printed as plain
/// text.
/// </summary>
public class RewardCongratulationsItemData
{
    /// <summary>
    /// 动效地址
    /// </summary>
    public string Url;

    /// <summary>
    /// 数量
    /// </summary>
    public int Num;
}

public class DlgRewardCongratulations : DlgBase
{
    /// <summary>
    /// Single shared instance that callers open the dialog through, so the fields below carry over
    /// from one opening to the next.
    /// </summary>
    public static DlgRewardCongratulations _ins = new DlgRewardCongratulations();
    
    /// <summary>
    /// Set by Open and read by OnShow; while it is null, OnShow draws nothing.
    /// </summary>
    private List<RewardCongratulationsItemData> _rewardCongratulationsItemDataList;
    
    private GameObject _popWindow;
    private GameObject _oneOrTwoItem;
    private GameObject _threeOrFourItem;
    private GameObject _fiveOrSixItem;
    private GameObject _rewardItemPrefab;
    
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _rewardCongratulationsItemDataList = (List<RewardCongratulationsItemData>)param;
        }

        LoadPrefab("DlgRewardCongratulations", closeF, trs);
    }
    public override void OnInit(GameObject go)
    {
        // The references are taken from the prefab's related-object list by position, so this
        // order must match the prefab: pop window, the three layout containers, then the reward
        // template.
        var gameObjects = m_Dlg.relatedGameObject;
        var i = 0;
        _popWindow = gameObjects[i++];
        _oneOrTwoItem = gameObjects[i++];
        _threeOrFourItem = gameObjects[i++];
        _fiveOrSixItem = gameObjects[i++];
        _rewardItemPrefab = gameObjects[i++];

        SetEvent(EventIdWolfKill.ClickGrayMask04, UIEventType.Click, OnCancelBtnClick);
        
        // 动效
        _popWindow.transform.localScale = Vector3.zero;
        // Grows the window from zero to full size over 0.3 seconds; OutBack overshoots slightly
        // before settling.
        _popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public override void OnShow()
    {
        base.OnShow();

        if (_rewardCongratulationsItemDataList == null)
        {
            return;
        }
        // Counts 1–2 use the single-row container, 3–4 the two-row one and 5–6 the three-row one;
        // any other count, including zero, matches no case and leaves the dialog empty.
        switch (_rewardCongratulationsItemDataList.Count)
        {
            case 1:
                ShowOneOrTwoRewardItem();
                break;
            case 2:
                ShowOneOrTwoRewardItem();
                break;
            case 3:
                ShowThreeOrFourRewardItem();
                break;
            case 4:
                ShowThreeOrFourRewardItem();
                break;
            case 5:
                ShowFiveOrSixRewardItem();
                break;
            case 6:
                ShowFiveOrSixRewardItem();
                break;
        }
    }

    /// <summary>
    /// 展示1、2个奖励物品
    /// </summary>
    private void ShowOneOrTwoRewardItem()
    {
        foreach (var itemData in _rewardCongratulationsItemDataList)
        {
            // worldPositionStays is false, so the clone is placed by the container's layout
            // instead of keeping the template's world position.
            var rewardItem = UnityEngine.Object.Instantiate(_rewardItemPrefab, _oneOrTwoItem.transform, false);
            rewardItem.SetActive(true);
                        
            // Each clone's related list must hold the icon image at index 1 and the count text at
            // index 2.
            var gameObjects = rewardItem.GetComponent<UIItem>().relatedGameObject;
            // 大图标
            HttpLoad.inst.LoadGif(itemData.Url, gameObjects[1].GetComponent<UIImage>());
                        
            // 数量
            gameObjects[2].GetComponent<UIText>().SetText($"{itemData.Num}");
        }
    }
    
    /// <summary>
    /// 展示3、4个奖励物品
    /// </summary>
    private void ShowThreeOrFourRewardItem()
    {
        for (var i = 0; i < _rewardCongratulationsItemDataList.Count; i++)
        {
            var itemData = _rewardCongratulationsItemDataList[i];

            // Rows hold two items each: indexes 0–1 go into the first child row and 2–3 into the
            // second.
            var parentTransform = _threeOrFourItem.transform.GetChild(0).transform;
            if (i > 1)
            {
                parentTransform = _threeOrFourItem.transform.GetChild(1).transform;
            }

            var rewardItem = UnityEngine.Object.Instantiate(_rewardItemPrefab, parentTransform, false);
            rewardItem.SetActive(true);
                        
            var gameObjects = rewardItem.GetComponent<UIItem>().relatedGameObject;
            // 大图标
            HttpLoad.inst.LoadGif(itemData.Url, gameObjects[1].GetComponent<UIImage>());
                        
            // 数量
            gameObjects[2].GetComponent<UIText>().SetText($"{itemData.Num}");
        }
    }
        
    /// <summary>
    /// 展示5、6个奖励物品
    /// </summary>
    private void ShowFiveOrSixRewardItem()
    {
        for (var i = 0; i < _rewardCongratulationsItemDataList.Count; i++)
        {
            var itemData = _rewardCongratulationsItemDataList[i];

            // Same two-per-row split over three rows: 0–1 go to child 0, 2–3 to child 1 and 4–5 to
            // child 2; e.g. item 4 fails i < 4 and lands in the third row.
            var parentTransform = _fiveOrSixItem.transform.GetChild(0).transform;
            if (i > 1)
            {
                if (i < 4)
                {
                    parentTransform = _fiveOrSixItem.transform.GetChild(1).transform;
                }
                else
                {
                    parentTransform = _fiveOrSixItem.transform.GetChild(2).transform;
                }
            }

            var rewardItem = UnityEngine.Object.Instantiate(_rewardItemPrefab, parentTransform, false);
            rewardItem.SetActive(true);
                        
            var gameObjects = rewardItem.GetComponent<UIItem>().relatedGameObject;
            // 大图标
            HttpLoad.inst.LoadGif(itemData.Url, gameObjects[1].GetComponent<UIImage>());
                        
            // 数量
            gameObjects[2].GetComponent<UIText>().SetText($"{itemData.Num}");
        }
    }

    private void OnCancelBtnClick(int eventId, object param)
    {
        Close();
    }
}
