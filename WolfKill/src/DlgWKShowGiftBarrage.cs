/*
 * Shows gift banners one at a time: Open queues the data, and a 0.25 s timer started in OnShow
 * slides the next banner in whenever isOnshow is clear. The banner's tween sequence clears the
 * flag when it ends and closes the dialog if nothing is queued. Every tenth tick CheckClose closes
 * the dialog if the flag is still set while no tween is running. Clear removes the timer so the
 * next show starts a fresh one.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

public class DlgWKShowGiftBarrage : DlgBase
{
	public static DlgWKShowGiftBarrage _ins = new DlgWKShowGiftBarrage();
    Queue<WKGiftBarrageData> m_GiftList = new Queue<WKGiftBarrageData>();
    int giftType;
    private GmTimer m_Timer;
    private Transform Center;
    bool isOnshow;
    /// <summary>
    /// Counts timer ticks so that CheckClose runs on every tenth one, that is every 2.5 s.
    /// </summary>
    int timerCount = 0;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        var data = param as WKGiftBarrageData;
        m_GiftList.Enqueue(data);
        base.LoadPrefab("DlgWKShowGiftBarrage", closeF, trs);
    }


    private void UpdateTime()
    {
        if (m_GiftList.Count > 0 && !isOnshow)
        {
            var data = m_GiftList.Dequeue();
			ShowBarrage(data);
        }
        timerCount += 1;
        if (timerCount%10 == 0) {
            CheckClose();
        }
    }

    private void CheckClose(){
        //如果列表已经没有连送动画
        if (m_GiftList.Count == 0){
            //如果有连送动画正在播放
            if (isOnshow && !DOTween.IsTweening(this)){
                // A banner lasts 4 s, so this check waits until no banner is still
                // scrolling.
                isOnshow = false;
                // This also catches a flag left set with no banner running, such as after the
                // early return in ShowBarrage.
                Close();
            }
        }     
    }

    public override void Clear()
    {
        base.Clear();
        isOnshow = false;
        m_GiftList.Clear();
        // Removing the timer here lets OnShow create a new one the next time the dialog is shown.
        if (this.m_Timer != null){
            TimerManager.Instance.RemoveTimer(this.m_Timer);
            this.m_Timer = null;
        }
        
    }


    public override void OnInit(GameObject Go)
    {
        GameObject[] Rel = m_Dlg.relatedGameObject;
        m_Cmp["Head"] = Rel[0].GetComponent<UIImage>();//礼物头像
        m_Cmp["Name"] = Rel[2].GetComponent<UIText>();//送礼人姓名
        m_Cmp["Desc"] = Rel[3].GetComponent<UIText>();//描述
        m_Cmp["Num"] = Rel[5].GetComponent<UIText>();//数量
        m_Cmp["Icon"] = Rel[6].GetComponent<UIImage>();//礼物图标
        Center = Rel[7].transform;
    }

    void ShowBarrage(WKGiftBarrageData response)
    {
        // The flag is set before the component check, so if Desc is missing it stays set until
        // CheckClose clears it.
        isOnshow = true;
        if (!m_Cmp.ContainsKey("Desc"))
        {
            return;
        }

        var content = "";
        // For the local user the text is a fixed phrase; otherwise it is a colored phrase followed
        // by the gift user's name.
        if (response.isSelf)
        {
            content += "恭喜获得"; 
        }
        else
        {
            string color = Utils.GetEelementColor("送给", "#FF6691");
            content += color + response.giftUserName;
        }

        

        

        Tp<UIText>.Get(m_Cmp["Desc"])?.SetText(content);

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(response.userHeadImg, Tp<UIImage>.Get(m_Cmp["Head"]), null, false);
        // The sender name is cut to 8 by Utils.SubString, and a giftnum of 3 is shown as "x3".
        Tp<UIText>.Get(m_Cmp["Name"]).SetText(Utils.SubString(response.giftSenderName, 8));
        Tp<UIText>.Get(m_Cmp["Num"]).SetText("x" + response.giftnum.ToString());
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(response.giftImg, Tp<UIImage>.Get(m_Cmp["Icon"]));

		if (response.isSelf)
		{ 
            WolfKill.TablePlayerMod.Inst.GetMoney();
		}

        float time = 1000f;

        // The banner starts off-screen at x = -1000, y = -175, slides to x = -90 in 1 s, holds for
        // 2 s, then slides back in 1 s.
        Center.localPosition = new Vector3(-time, -175, 0);
        // SetTarget(this) is what lets DOTween.IsTweening(this) in CheckClose see this sequence.
        var seq = DOTween.Sequence()
        .Append(Center.DOLocalMoveX(-90f, 1f))
        .AppendInterval(2f)
        .Append(Center.DOLocalMoveX(-time, 1f))
        .AppendCallback(() =>
        {
            isOnshow = false;
            if (m_GiftList.Count == 0)
                Close();
        }).SetTarget(this).Play();

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The ticker starts on show, and only when none exists.
        if (this.m_Timer == null)
            this.m_Timer = TimerManager.Instance.CreateTimer(TimerType.Normal, true, 0.25f, UpdateTime);
    }


}
