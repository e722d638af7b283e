/*
 * Shows a sliding pop-up that lists paid food options from a GetPetExchangePayList passed to Open;
 * clicking an option calls PetDoLottery with the pet level. OnInit stretches the panel over its
 * parent and slides the inner window up from 1100 units below its resting spot. OnShow subscribes
 * to three events, fills the title, counters and one item per list entry, and closes at once when
 * there is no data. A UI_PetRefreshExchangeList event swaps in new data and rebuilds the items.
 * Closing slides the window down before closing and popping UINameStack, and OnHide removes the
 * subscriptions and resets the window.
 */
using DG.Tweening;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;

public class DlgPetExchangeGift : DlgBase
{
    public static DlgPetExchangeGift _ins = new DlgPetExchangeGift();
    /// <summary>
    /// A null param to Open keeps the previous data on this shared instance.
    /// </summary>
    private GetPetExchangePayList _getPetExchangePayList; 

        /// <summary>
        /// Resting position of the window, captured once in OnInit; every slide is measured from
        /// it.
        /// </summary>
        Vector2 _popWindowOriginalPos;
        Transform _popWindowTransform;
        private Transform _foodContent;
        private GameObject _foodItem;
        private UIImage _title;
        private RectTransform _panelTrf;
        private UIText _left;
        private UIText _limit;
        
        
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                _getPetExchangePayList = param as GetPetExchangePayList;
            }
            
            base.LoadPrefab("DlgPetExchangeGift", closeF, trs);
            UINameStack.Push(mz_Name);
            TopUIName = UINameStack.Peek();
        }

        public override void OnInit(GameObject go)
        {
            _panelTrf = go.transform.rectTransform();
            // Zero offsets stretch the panel over its parent; RefreshPetView applies this again
            // whenever UI_RefreshPetView fires.
            _panelTrf.offsetMin = new Vector2(0, 0);
            _panelTrf.offsetMax = new Vector2(0, 0);
            
            GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        
            _foodContent = relatedGameObject[0].transform;
            _foodItem = relatedGameObject[1];
        
            _title = relatedGameObject[2].GetComponent<UIImage>();
            // Index 5 is the sliding window, and 6 and 7 are the remaining-gift and personal-count
            // texts.
            _left = relatedGameObject[6].GetComponent<UIText>();
            _limit = relatedGameObject[7].GetComponent<UIText>();

            SetEvent((int) UI_EVENT_TYPE.Click, 100, OnCloseBtnClick);
            SetEvent((int) UI_EVENT_TYPE.Click, 200, OnFoodItemBtnClick);
            _popWindowTransform = relatedGameObject[5].transform;
            _popWindowOriginalPos = _popWindowTransform.localPosition;
            // Starts 1100 below the resting spot and tweens over 0.2 s to 35 below it, not to the
            // resting spot itself.
            _popWindowTransform.rectTransform().localPosition = new Vector2(_popWindowOriginalPos.x,
                _popWindowOriginalPos.y - 1100);
            _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y - 35, 0.2f);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Removes exactly the three handlers that OnShow adds.
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshPetView", this.RefreshPetView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetRefreshExchangeList", this.PetRefreshExchangeList);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetFeedConfirm", RefreshConfirmFeed);
            // Returns the window to the hidden offset also used by OnInit and DoTweenOutAndClose.
            _popWindowTransform.localPosition = new Vector2(_popWindowOriginalPos.x,_popWindowOriginalPos.y-1100);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Dispatched before this dialog subscribes, so its own RefreshPetView is not yet a
            // listener at that moment.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView", null);
            
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshPetView", this.RefreshPetView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetRefreshExchangeList", this.PetRefreshExchangeList);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetFeedConfirm", RefreshConfirmFeed);
            if (_getPetExchangePayList == null)
            {
                Close();
                return;
            }
            HttpLoad.inst.LoadGif(_getPetExchangePayList.starIcon,_title);
            _left.SetText(string.Format("剩余礼物:{0}",_getPetExchangePayList.left));
            _limit.SetText("个人次数:"+_getPetExchangePayList.canLotteryTimes) ;
            if (_getPetExchangePayList.list != null)
            {
                for (int i = 0; i < _getPetExchangePayList.list.Count; i++)
                {
                    ListFood item = _getPetExchangePayList.list[i];
                    GameObject go = Object.Instantiate(_foodItem, _foodContent, false);
                    go.SetActive(true);
                    // Item children: 0 is the food icon, 1 is the button image and button, 2 is
                    // the price text, and 3 is a rect rebuilt so its layout updates at once.
                    GameObject[] relatedGameObject = go.GetComponent<UIItem>().relatedGameObject;
                    HttpLoad.inst.LoadGif(item.appIcons.food, relatedGameObject[0].GetComponent<UIImage>());
                    HttpLoad.inst.LoadGif(item.appIcons.button, relatedGameObject[1].GetComponent<UIImage>());
                    relatedGameObject[2].GetComponent<UIText>().SetText(item.price.ToString());
                    relatedGameObject[1].GetComponent<UIButton>().value = item.num;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(relatedGameObject[3].transform.rectTransform());
                }
                
            }
        }
        
        /// <summary>
        /// 设置UI
        /// </summary>
        private void RefreshView()
        {
            HttpLoad.inst.LoadGif(_getPetExchangePayList.starIcon,_title);
            _left.SetText(string.Format("剩余礼物:{0}",_getPetExchangePayList.left));
            _limit.SetText("个人次数:"+_getPetExchangePayList.canLotteryTimes) ;
            // Unlike OnShow, clears the earlier items first, so a refreshed list replaces them
            // rather than adding to them.
            Utils.ClearChild(_foodContent);
            if (_getPetExchangePayList.list != null)
            {
                for (int i = 0; i < _getPetExchangePayList.list.Count; i++)
                {
                    ListFood item = _getPetExchangePayList.list[i];
                    GameObject go = Object.Instantiate(_foodItem, _foodContent, false);
                    go.SetActive(true);
                    GameObject[] relatedGameObject = go.GetComponent<UIItem>().relatedGameObject;
                    HttpLoad.inst.LoadGif(item.appIcons.food, relatedGameObject[0].GetComponent<UIImage>());
                    HttpLoad.inst.LoadGif(item.appIcons.button, relatedGameObject[1].GetComponent<UIImage>());
                    relatedGameObject[2].GetComponent<UIText>().SetText(item.price.ToString());
                    relatedGameObject[1].GetComponent<UIButton>().value = item.num;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(relatedGameObject[3].transform.rectTransform());
                }
                
            }
        }

        private void OnCloseBtnClick(int a, object b)
        {
            DoTweenOutAndClose();
        }

        private void OnFoodItemBtnClick(int a, object b)
        {
            // A click without a value is ignored; otherwise the value becomes the second argument
            // to PetDoLottery.
            if (b==null)
            {
                return;
            }
            int index = System.Convert.ToInt32(b);
            Debugger.Log("OnFoodItemBtnClick:"+index.ToString());
            var packMod = Singleton<TW_PetMod>.Inst;
            packMod.PetDoLottery(_getPetExchangePayList.icons.level,index); // 参数1 宠物等级 参数2 扣费数量
        }

    
        private void DoTweenOutAndClose()
        {
            // Slides the window 1100 below rest over 0.3 s, and only then closes and pops the
            // stack, so the name stays on top until the tween ends.
            DOTween.Sequence().Append(_popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y - 1100,
                0.3f)).AppendCallback(() =>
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
            }).Play();
        }
        
        /// <summary>
        /// 手机返回键处理
        /// </summary>
        /// <param name="b"></param>
        public override void NativeBackBtnEvent(object b)
        {
            if (TopUIName == mz_Name)
            {
                OnCloseBtnClick(0, null);
            }
        }
        
        private void RefreshPetView(object b)
        {
            _panelTrf.offsetMin = new Vector2(0, 0);
            _panelTrf.offsetMax = new Vector2(0, 0);
        }
        
        private void PetRefreshExchangeList(object b)
        {
            // A null payload keeps the current data; otherwise the data is replaced and every item
            // is rebuilt.
            if (b == null)
            {
                return;
            }

            _getPetExchangePayList = b as GetPetExchangePayList;
            RefreshView();
        }

        private void RefreshConfirmFeed(object b)
        {
            
        }

}
