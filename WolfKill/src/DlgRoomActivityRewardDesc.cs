/*
 * Places a reward or activity tooltip next to a tapped point in a room, using the
 * RoomActivityRewardDescData given to Open. OnInit binds one activity panel, four reward panels
 * and an object used as a reference frame. OnShow picks a layout from the data's Type. Daily-task
 * data fills the activity panel. Reward data fills one of the four reward panels, chosen by where
 * the tap falls in the reference frame, so the tooltip opens toward the screen's roomier side.
 */
using System;
using UnityEngine;
using DG.Tweening;
using GameCode.Scripts.Manager;

/// <summary>
/// 房间内活动的奖励展示框
/// </summary>
public class DlgRoomActivityRewardDesc : DlgBase
{
    public static DlgRoomActivityRewardDesc _ins = new DlgRoomActivityRewardDesc();

    /// <summary>
    /// Set only when Open receives a non-null param; a null param leaves the value from the
    /// previous Open.
    /// </summary>
    private RoomActivityRewardDescData rewardInfo;

    private GameObject _activityDetail;
    private GameObject _rewardDetailDown;
    private GameObject _rewardDetailLeftDown;
    private GameObject _rewardDetailUp;
    private GameObject _rewardDetailLeftUp;

    private GameObject _referenceObject;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A direct cast, so a param of any other type throws here and the prefab is not
            // loaded.
            rewardInfo = (RoomActivityRewardDescData)param;
        }
        LoadPrefab("DlgRoomActivityRewardDesc", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;
        this._activityDetail = relatedGameObject[0];
        this._rewardDetailDown = relatedGameObject[1];
        this._rewardDetailLeftDown = relatedGameObject[2];
        this._rewardDetailUp = relatedGameObject[3];
        this._rewardDetailLeftUp = relatedGameObject[4];
        this._referenceObject = relatedGameObject[5];
        this.SetEvent(10, 500, new Action<int, object>(this.OnCancelBtnClick));
    }

    public override void OnShow()
    {
        base.OnShow();
        if (rewardInfo == null)
        {
            return;
        }
        // Type 0 shows the daily-task panel and 1 shows a reward panel; any other value shows
        // nothing.
        switch (rewardInfo.Type)
        {
            case 0:
                this.ShowDailyTaskDetail();
                break;
            case 1:
                this.ShowRewardDetail();
                break;
        }
    }

    /// <summary>
    /// 显示活动提示
    /// </summary>
    private void ShowDailyTaskDetail()
    {
        this._activityDetail.SetActive(true);
        RectTransform component = this._activityDetail.GetComponent<RectTransform>();
        Vector2 localPoint;
        // Converts the tap's screen position into the panel parent's local space, so the offsets
        // below are in the parent's units.
        RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)component.parent, this.rewardInfo.ScreenPoint, Camera.main, out localPoint);
        // Shifts the panel 30 left and 60 down from the tap, so a tap at local (100, 200) puts it
        // at (70, 140).
        component.localPosition = new Vector3((localPoint.x - 30f), localPoint.y - 60f);
        component.localEulerAngles = new Vector3(0f, 0f, 0f);
        Debugger.Log("Test Btn another pos:" + localPoint.ToString());
        DailyTaskDetailData dailyTaskDetailData = rewardInfo.DailyTaskDetailData;
        // Writes three lines of the form "description:score", for game, coin and diamond scores in
        // that order.
        _activityDetail.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()
            .SetText(string.Format("{0}:{1}\n{2}:{3}\n{4}:{5}", dailyTaskDetailData.gameScoreDesc, dailyTaskDetailData.gameScore, dailyTaskDetailData.coinScoreDesc, dailyTaskDetailData.coinScore, dailyTaskDetailData.diamondScoreDesc, dailyTaskDetailData.diamondScore));
    }

    /// <summary>
    /// 显示奖励详情
    /// </summary>
    private void ShowRewardDetail()
    {
        Vector2 localPoint;
        // The tap is measured in the reference object's local space, and that point alone picks
        // the panel and sets its position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_referenceObject.GetComponent<RectTransform>(), rewardInfo.ScreenPoint, Camera.main, out localPoint);
        Debugger.Log("ShowRewardDetail localPoint:" + localPoint.ToString());
        // Taps left of x = -265 use a left-side variant, which is moved a further 70 to the left.
        if (localPoint.x < -265f)
        {
            // A tap in the upper half (y > 0) uses a "Down" variant placed 140 below the tap. For
            // example, a tap at (-300, 50) puts the LeftDown panel at (-370, -90).
            if (localPoint.y > 0)
            {
                _rewardDetailLeftDown.SetActive(true);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(_rewardDetailLeftDown.GetComponent<RectTransform>(), rewardInfo.ScreenPoint, Camera.main, out Vector2 localPoint2);
                _rewardDetailLeftDown.GetComponent<RectTransform>().localPosition = new Vector3((localPoint.x - 70f), localPoint.y - 140f);
                _rewardDetailLeftDown.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);

                Reward reward = rewardInfo.Reward;
                var relatedGameObject = _rewardDetailLeftDown.GetComponent<UIItem>().relatedGameObject;
                // Each reward panel's item holds the "type:title" text at slot 0, the description
                // at slot 1 and the icon at slot 2.
                relatedGameObject[0].GetComponent<UIText>().SetText((reward.goodTypeName + ":" + reward.title));
                relatedGameObject[1].GetComponent<UIText>().SetText(reward.goodDesc);
                // The icon is fetched from the reward's icon address and is applied to the image
                // when the download finishes.
                HttpLoad.inst.LoadGif(reward.icon, relatedGameObject[2].GetComponent<UIImage>());
            } else
            {
                _rewardDetailLeftUp.SetActive(true);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(_rewardDetailLeftUp.GetComponent<RectTransform>(), rewardInfo.ScreenPoint, Camera.main, out Vector2 localPoint2);
                // Lower-half taps on the left keep the tap's y and only move 70 to the left.
                _rewardDetailLeftUp.GetComponent<RectTransform>().localPosition = new Vector3((localPoint.x - 70f), localPoint.y);
                _rewardDetailLeftUp.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);

                Reward reward = rewardInfo.Reward;
                var relatedGameObject = _rewardDetailLeftUp.GetComponent<UIItem>().relatedGameObject;
                relatedGameObject[0].GetComponent<UIText>().SetText((reward.goodTypeName + ":" + reward.title));
                relatedGameObject[1].GetComponent<UIText>().SetText(reward.goodDesc);
                HttpLoad.inst.LoadGif(reward.icon, relatedGameObject[2].GetComponent<UIImage>());
            }
        }
        else
        {
            if (localPoint.y > 0)
            {
                _rewardDetailDown.SetActive(true);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(_rewardDetailDown.GetComponent<RectTransform>(), rewardInfo.ScreenPoint, Camera.main, out Vector2 localPoint2);
                // Right-side, upper-half taps keep x and drop the panel 140 below the tap.
                _rewardDetailDown.GetComponent<RectTransform>().localPosition = new Vector3(localPoint.x, (localPoint.y - 140f));
                _rewardDetailDown.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);

                Reward reward = rewardInfo.Reward;
                var relatedGameObject = _rewardDetailDown.GetComponent<UIItem>().relatedGameObject;
                relatedGameObject[0].GetComponent<UIText>().SetText((reward.goodTypeName + ":" + reward.title));
                relatedGameObject[1].GetComponent<UIText>().SetText(reward.goodDesc);
                HttpLoad.inst.LoadGif(reward.icon, relatedGameObject[2].GetComponent<UIImage>());
            }
            else
            {
                _rewardDetailUp.SetActive(true);
                RectTransform component = _rewardDetailUp.GetComponent<RectTransform>();
                Vector2 localPoint2;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(component, rewardInfo.ScreenPoint, Camera.main, out localPoint2);
                // Right-side, lower-half taps put the panel exactly at the tap point.
                component.localPosition = new Vector3(localPoint.x, localPoint.y);
                component.localEulerAngles = new Vector3(0f, 0f, 0f);

                Reward reward = rewardInfo.Reward;
                var relatedGameObject = _rewardDetailUp.GetComponent<UIItem>().relatedGameObject;
                relatedGameObject[0].GetComponent<UIText>().SetText((reward.goodTypeName + ":" + reward.title));
                relatedGameObject[1].GetComponent<UIText>().SetText(reward.goodDesc);
                HttpLoad.inst.LoadGif(reward.icon, relatedGameObject[2].GetComponent<UIImage>());
            }
        }
    }

    private void OnCancelBtnClick(int a, object b)
    {
        base.Close();
    }
    
}
