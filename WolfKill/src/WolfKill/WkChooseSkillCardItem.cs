/*
 * A selectable skill card. SetViewByData binds a skill id and a slot index, shows that skill's
 * sprite and wires the button. A click reports the card's index to the callback given by
 * SetOnClickAction, and HandleClickCardIndex locks the card and marks it selected only if the
 * index matches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WkChooseSkillCardItem : MonoBehaviour
    {
        public UIImage CardImage;
        public UIButton ClickBtn;
        public GameObject SelectedGo;
        public int CardIndex { get; set; }
        public int SkillId { get; set; }
        public bool CanClick { get; set; } = true;
        private bool _ifClick = false;

        private Action<int> _onClick;


        public void SetOnClickAction(Action<int> onClick)
        {
            _onClick = onClick;
        }

        public void SetViewByData(int skillId, int index)
        {
            _ifClick = false;
            CanClick = true;
            SkillId = skillId;
            CardIndex = index;
            SetViewById(skillId);
            // Listeners are cleared before OnClickItem is added, since SetViewByData rebinds the
            // same item each time it is called.
            ClickBtn.RemoveListener();
            ClickBtn.onClick.AddListener(OnClickItem);
        }

        private void SetViewById(int skillId)
        {
            // Skill ids 1, 2 and 3 each pick their own sprite; any other id falls back to the
            // sprite used for 1.
            string spriteName = skillId switch
            {
                1 => "SkillImage_30691_2",
                2 => "SkillImage_30691_3",
                3 => "SkillImage_30691_4",
                _ => "SkillImage_30691_2"
            };
            CardImage.SetSprite(spriteName);
        }

        private void OnClickItem()
        {
            // Does nothing once CanClick is false; otherwise it reports CardIndex, not SkillId.
            if(!CanClick) return;
            _ifClick = true;
            _onClick?.Invoke(CardIndex);
        }

        /// <summary>
        /// Turns off clicks and shows the mark only when clickIndex equals this card's index; for
        /// example, called with 1 on cards 0, 1 and 2, only card 1 shows SelectedGo, and no card
        /// accepts clicks until SetViewByData runs again.
        /// </summary>
        public void HandleClickCardIndex(int clickIndex)
        {
            CanClick = false;
            if (CardIndex == clickIndex)
            {
                SelectedGo.SetActive(true);
            }
            else
            {
                SelectedGo.SetActive(false);
            }
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }

    }
}
