/*
 * Shows a sliding banner for each gift announcement, one at a time. Open queues the data and loads
 * the dialog, and OnShow starts a timer that calls UpdateTime every 0.25 s. UpdateTime starts
 * ShowBarrage whenever no banner is moving. ShowBarrage fills the texts and images, slides the
 * banner in from the right, holds it, slides it out to the left, then clears isOnshow and closes
 * the dialog if nothing is queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgShowGiftBarrage : DlgBase
{
    public static DlgShowGiftBarrage _ins = new DlgShowGiftBarrage();
    private Queue<GiftBarrageData> m_GiftList = new Queue<GiftBarrageData>();
    private int giftType;
    private GmTimer m_Timer;
    private Transform Center;
    private bool isOnshow = false;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        Debugger.Log("展示DlgShowGiftBarrage");
        // Same blocking panels as the other gift dialogs plus the user main page; while any is
        // open the banner is dropped.
        if (DlgRoomRank_New._ins.m_OnOpen || DlgIosRecharge._ins.m_OnOpen || DlgComplaint._ins.m_OnOpen ||
            DlgChatSetting._ins.m_OnOpen || DlgUserMainPage._ins.m_OnOpen)
        {
            return;
        }

        // param is the data object itself, not an array.
        m_GiftList.Enqueue(param as GiftBarrageData);
        LoadPrefab("DlgShowGiftBarrage",closeF,trs);
    }

    private void UpdateTime()
    {
        if (m_GiftList.Count > 0 && !isOnshow)
        {
            var Gift = m_GiftList.Dequeue();
            ShowBarrage(Gift);
        }
    }

    public override void Clear()
    {
        base.Clear();
        this.isOnshow = false;
        m_GiftList.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        var relGos = m_Dlg.relatedGameObject;
        // Widget order is fixed by the prefab, with item 7 the moving banner root.
        m_Cmp["Head"] = relGos[0].GetComponent<UIImage>();
        m_Cmp["Vip"] = relGos[1].GetComponent<UIImage>();
        m_Cmp["Name"] = relGos[2].GetComponent<UIText>();
        m_Cmp["Desc"] = relGos[3].GetComponent<UIText>();
        m_Cmp["RoomName"] = relGos[4].GetComponent<UIText>();
        m_Cmp["Num"] = relGos[5].GetComponent<UIText>();
        m_Cmp["Icon"] = relGos[6].GetComponent<UIImage>();
        Center = relGos[7].transform;
    }

    private void ShowBarrage(GiftBarrageData response)
    {
        this.isOnshow = true;
        var content="";
        // A positive box count builds box text: self value 1 gives opening wording with no
        // recipient, any other value adds the coloured give label and recipient; without a box
        // only the give label and recipient name appear.
        if (response.boxnum>0)
        {
            // Box name and count are joined with "x", e.g. name "Box" and count 3 give "Boxx3",
            // coloured #FF6691.
            string boxText = Utils.GetEelementColor($"{response.boxname}x{response.boxnum}", "#FF6691");
            switch (response.self)
            {
                case 1:
                    content += "开启" + boxText + "获得";
                    break;
                default: 
                    string giveText = Utils.GetEelementColor("送给", "#FF6691");
                    content += giveText + response.giftUsername + boxText + "获得";
                    break;
            }
        }
        else
        {
            string giveText = Utils.GetEelementColor("送给", "#FF6691");
            content += giveText + response.giftUsername;
        }

        // Stops before touching widgets if they have not been registered.
        if (!m_Cmp.ContainsKey("Desc"))
        {
            return;
        }
        Tp<UIText>.Get(m_Cmp["Desc"])?.SetText(content);
        Tp<UIText>.Get(m_Cmp["RoomName"]).SetText(response.chatname);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(response.userinfo.avatar, Tp<UIImage>.Get(m_Cmp["Head"]));
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(response.userinfo.vipicon, Tp<UIImage>.Get(m_Cmp["Vip"]));
        // The sender's nickname is shortened by Utils.SubString with a length of 8.
        Tp<UIText>.Get(m_Cmp["Name"]).SetText(Utils.SubString(response.userinfo.nickname, 8));
        Tp<UIText>.Get(m_Cmp["Num"]).SetText("x" + response.giftnum.ToString());
        GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(response.gift.pic,Tp<UIImage>.Get(m_Cmp["Icon"]));
        // When the local user is the sender, their money is fetched again.
        if (response.userinfo.uid == Store.userData.uid)
        {
            IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney(null);
        }
        
        // Starts 750 units right of centre, moves in over 1 s, holds 1.5 s and leaves to -750 over
        // 1 s, about 3.5 s per banner before the next can start.
        Center.localPosition = new Vector3(750,0,0);
        var sq1 = DOTween.Sequence();
        sq1.Append(Center.DOLocalMoveX(0, 1f))
            .AppendInterval(1.5f)
            .Append(Center.DOLocalMoveX(-750, 1f))
            .AppendCallback(()=>
            {
                this.isOnshow = false;
                if (m_GiftList.Count == 0) Close();
            }).Play();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        // Created on the first show only and reused afterwards.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.INGORE_TIMESCALE_REALTIME, true, 0.25f, UpdateTime);
        }
    }
}
