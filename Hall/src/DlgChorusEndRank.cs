/*
 * Shows the chorus end ranking for a short time: OnShow requests the result and starts a timer
 * that closes the dialog after CLOSE_TIME. When the result arrives, the first three entries fill
 * the podium and the rest fill a recycled list. The viewer's entry, the first award and the place
 * text are set at the same time. OnHide removes a timer that has not fired, so a dialog closed
 * early is not closed again by it.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class DlgChorusEndRank : DlgBase
{
   private const float CLOSE_TIME = 4f;

   private UIText _TxtSelfRank;
   private UIScrollView _UIScrollView;
   private UIWrapContent _Content;
   
   // 底部个人展示
   private ChorusEndRankAwardView _ChorusEndRankAwardView;
   // 头部表示
   private ChorusTopThreeView _ChorusTopThreeView;
   private ChorusRankPlayerView _SelfView;

   private ChorusEndRankData _Data;
   private GmTimer _TimerId;

   public override void Open(System.Action closeF, Transform trs, object param)
   {
       LoadPrefab("DlgChorusEndRank", closeF, trs);
       UINameStack.Push(mz_Name);
       TopUIName = UINameStack.Peek();
   }

   public override void OnInit(GameObject Go)
   {
       base.OnInit(Go);
       var objs = m_Dlg.relatedGameObject;
       _TxtSelfRank = objs[0].GetComponent<UIText>();
       _UIScrollView = objs[1].GetComponent<UIScrollView>();
       _Content = objs[2].GetComponent<UIWrapContent>();
       _SelfView= objs[5].AddComponent<ChorusRankPlayerView>();
       _ChorusEndRankAwardView= objs[6].AddComponent<ChorusEndRankAwardView>();
       _ChorusTopThreeView = objs[7].AddComponent<ChorusTopThreeView>();
       SetEvent((int)EventId.EVT_Category_UI, (int)EventId.Close_Event_UI, this._OnCloseEvt);
       SetEvent((int)EventId.EVT_Category_UI, (int)EventId.CLick_Close_CfgInfoMain, this._OnAwardBtnClickEvt);
       SetEvent((int)EventId.EVT_Category_Common, (int)EventId.Common_ScrollView_Item_Update, this._OnItemUpdate);
   }


   public override void OnShow()
   {
       // 每次显示都要创建一顿新的 因为数据可能变了
       base.OnShow();

       TW_ChorusMod.Inst.GetEndRank((data) =>
       {
           this._Data = data;
           if (data.list is { Count: > 3 })
           {
               // The list holds the entries after the first three; for example, 8 entries give 5
               // rows.
               _Content.SetDataNum(data.list.Count - 3);
           }
           else
           {
               _Content.SetDataNum(0);
           }

           _SelfView.SetData(_Data.self_data);
           ChorusAwardData awardData = null;
           if (_Data.award_list is { Count: > 0 })
           {
               awardData = _Data.award_list[0];
           }
           _ChorusEndRankAwardView.SetData(awardData);
           _ChorusTopThreeView.SetData(_Data.list);
           
           // A rank above 0 is formatted into the place text, and a rank of 0 or less shows a
           // fixed label instead.
           if (_Data.self_data.rank > 0)
           {
               _TxtSelfRank.SetText($"第{_Data.self_data.rank}名");
           }
           else
           {
               _TxtSelfRank.SetText("未上榜");
           }
       });

       // The timer starts at once and does not wait for the rank reply.
       _TimerId = TimerManager.Instance.CreateTimer(TimerType.GameTime, true,CLOSE_TIME,
           () =>
           {
               // Cleared before Close so that OnHide does not try to remove a timer that has
               // already fired.
               _TimerId = null;
               Close();
           });
   }


   public override void OnHide(int Code)
   {
       base.OnHide(Code);
       if (_TimerId != null)
       {
           TimerManager.Instance.RemoveTimer(_TimerId);
           this._TimerId = null;
       }
   }

   private void _OnAwardBtnClickEvt(int a, object b)
   {
   }

   private void _OnItemUpdate(int a, object b)
   {
       var objs = b as object[];
       var index = (int)objs[0];
       var tran = (Transform)objs[1];
       
       // The row index is shifted by 3 because the first three entries are shown on the podium.
       tran.gameObject.GetOrAddComponent<ChorusEndRankItemView>().SetData(_Data.list[index + 3]);
   }

   private void _OnCloseEvt(int arg1, object arg2)
   {
       Close();
   }
   
   public static DlgChorusEndRank _ins = new DlgChorusEndRank();
}
