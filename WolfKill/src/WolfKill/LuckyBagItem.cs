/*
 * One reward slot in the lucky-bag grid: Init shows the reward's icon, title, count and new mark.
 * A click dispatches LuckyBagItemSelect with the stored reward, and CheckId lets LuckyBagInfo find
 * a won reward by id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class LuckyBagItem : MonoBehaviour
    {
        public GifTextureContent imgIcon;
        public UIText txtName;
        public UIText txtNumber;
        public GameObject objSelected;
        public UIButton btnItem;
        public GameObject objNew;

        private LuckyBagResponseLotteryReward _responseLotteryReward;

        void OnEnable()
        {
            btnItem.onClick.AddListener(OnClickItem);
        }

        void OnDisable()
        {
            // RemoveAllListeners drops only listeners added from script, so any set in the
            // inspector remain, and the OnEnable listener is added again on each enable.
            btnItem.onClick.RemoveAllListeners();
        }

        private void OnClickItem()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuckyBagItemSelect", _responseLotteryReward);
        }

        public void Init(LuckyBagResponseLotteryReward reward, bool newFlag)
        {
            _responseLotteryReward = reward;
            imgIcon.LoadGif(reward.goods.icon);
            txtName.text = reward.goods.title;
            txtNumber.text = $"{reward.goods.num}";
            objNew.SetActive(newFlag);
        }

        public bool CheckId(int id)
        {
            return _responseLotteryReward.id == id;
        }
    }
}
