/*
 * Queues gift-show responses, plays each through a native player, and then flies the gift image
 * from the dialog to the seat of each receiver. Open adds one response plus the seat map, and a
 * repeating 0.15-second timer, created in OnInit only if none exists yet, dequeues one response
 * per tick while fewer than five plays are in flight. ShowSvga raises curPlayNum for each play it
 * starts. OnPlayFinish, registered in OnShow and removed in OnHide, lowers the count on tag-1
 * messages and then either animates the image or tries to close. CloseGift closes the dialog only
 * when the queue is empty and no play is pending.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio.Const;
using UnityEngine;
using WolfKill;

// ReSharper disable once CheckNamespace

public class DlgWKShowNativeGift : DlgBase
{
    public static DlgWKShowNativeGift _ins = new DlgWKShowNativeGift();

    /// <summary>
    /// Responses waiting to play: Open adds to it, UpdateTime removes from it, and Clear empties
    /// it.
    /// </summary>
    Queue<WKShowGiftResponse> m_GiftList = new Queue<WKShowGiftResponse>();

    private GmTimer m_Timer;

    /// <summary>
    /// Plays started but not yet reported finished; UpdateTime starts no new play while this is
    /// five or more.
    /// </summary>
    int curPlayNum = 0;

    private Transform t_svga;

    /// <summary>
    /// Maps a seat index to the transform that a gift image flies toward; it is replaced on each
    /// Open.
    /// </summary>
    private Dictionary<int, Transform> wheatPosDic = new Dictionary<int, Transform>();

    bool isOnShow = false;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must be an object array with the response at index 0 and the seat map at index 1;
        // a null or shorter array throws.
        object[] paramArray = param as object[];
        m_GiftList.Enqueue(paramArray[0] as WKShowGiftResponse);
        wheatPosDic = paramArray[1] as Dictionary<int, Transform>;
        LoadPrefab("DlgWKShowNativeGift", closeF, trs, "");
    }

    private void UpdateTime()
    {
        if(m_GiftList.Count>0 && curPlayNum < 5)
        {
            var giftResponse = m_GiftList.Dequeue();
            ShowSvga(giftResponse);
        }
    }

    /// <summary>
    /// Drops queued responses and resets the counter; m_Timer is kept, so a later OnInit does not
    /// create a second timer.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_GiftList.Clear();
        curPlayNum = 0;
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] GoArray = m_Dlg.relatedGameObject;
        m_Cmp["PrefabImage"] = GoArray[0];
        m_Cmp["ShowImage"] = GoArray[1];

        if(m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Image, true, 0.15f, UpdateTime);
        }
    }

    void ShowSvga(WKShowGiftResponse response)
    {
        // A response without pathsvga is dropped without counting a play.
        if (string.IsNullOrEmpty(response.pathsvga))
            return;

        List<string> userList = new List<string>();

        for(int i = 0;i < response.touserinfo.Count;i++)
        {
            userList.Add(response.touserinfo[i].userid.ToString());
            if (response.touserinfo[i].userid == Store.userData.uid)
            {
                TablePlayerMod.Inst.GetMoney();
            }
        }

        // Receiver ids joined with commas, for example "12,34".
        string uidString = string.Join(",", userList);
        
        curPlayNum++;
        RALBETOR.PlaySvga(response.pathsvga, response.pathpic, uidString, "",false,1,false,response.video_app_url,response.video_type,response.video_sound);
    }

    void ShowImage(string iconPath, string pos)
    {
        if (string.IsNullOrEmpty(iconPath))
        {
            CloseGift();
            return;
        }

        string funName = HttpMgr.ReplacePath(iconPath);
        string[] uids = pos.Split(',');

        HotUtils.LoadSprite(funName, (sp) =>
        {
            for (int i = 0; i < uids.Length; i++)
            {
                // Each entry must parse as an int, or Convert.ToInt32 throws; ids with no seat, or
                // whose seat is not in the map, are skipped.
                int uid = Convert.ToInt32(uids[i]);
                int idx = RoomMod.Inst.GetSeatIdByUid(uid);
                if (idx >= 0 && wheatPosDic.ContainsKey(idx))
                {
                    if (wheatPosDic[idx] != null)
                    {
                        GameObject prefab = GameObject.Instantiate(m_Cmp["PrefabImage"] as GameObject);
                        prefab.transform.parent = ((GameObject)m_Cmp["ShowImage"]).transform;
                        prefab.transform.localScale = Vector3.one;
                        prefab.transform.localPosition = Vector3.zero;
                        prefab.GetComponent<UIImage>().sprite = sp;
                        Vector3 endValue = wheatPosDic[idx].position;

                        // Over one second the image fades to opaque, shrinks to 0.3 scale and
                        // moves to the seat, then waits half a second before it is destroyed and a
                        // close is tried.
                        Sequence s = DOTween.Sequence();
                        Ease e = Ease.OutQuint;
                        s.Append(prefab.GetComponent<UIImage>().DOColor(new Color(1, 1, 1, 1), 1).SetEase(e))
                            .Join(prefab.transform.DOScale(0.3f, 1f).SetEase(e))
                            .Join(prefab.transform.DOMove(endValue, 1f).SetEase(e))
                            .AppendInterval(0.5f)
                            .AppendCallback(() =>
                            {
                                GameObject.Destroy(prefab);
                                CloseGift();
                            })
                            .Play();
                    }
                }
            }
        });
    }

    public override void OnHide(int Code)
    {
        curPlayNum = 0;
        base.OnHide(Code);
        // Pairs with the registration in OnShow, so finish messages are not handled while the
        // dialog is hidden.
        AMessageProcess.DelMessageListenerStr(8, OnPlayFinish);
    }

    public override void OnShow()
    {
        AMessageProcess.AddMessageListenerStr(8, OnPlayFinish);
    }

    private void OnPlayFinish(string response)
    {
        SDKBackData backData = JsonConvert.DeserializeObject<SDKBackData>(response);
        // Messages with any other tag are ignored and leave curPlayNum unchanged.
        if(backData.tag == 1)
        {
            curPlayNum--;
            // Code 0 animates the image; any other code skips the image and only tries to close.
            if(backData.code == 0)
            {
                ShowImage(backData.icon , backData.pos);
            }
            else
            {
                CloseGift();
            }
        }
    }

    void CloseGift()
    {
        if(m_GiftList.Count == 0 && curPlayNum == 0)
        {
            Close();
        }
    }

    public List<int> exclude = new List<int> { 805 };
}
