/*
 * Fills one role card in a tutorial board with its icon and up to as many skills as it has slots,
 * then grows the card's height to fit the rebuilt content plus the offset the caller passes.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class TutorialRoleItem: MonoBehaviour
    {
        
        [SerializeField] public RectTransform contentRectTransform;

        [SerializeField] public GameObject roleIcon;

        [SerializeField] private GameObject[] skillObjs; 
        [SerializeField] private UIText[] skillNames; 
        [SerializeField] private UIText[] skillDes; 
        
        
        public void SetInfo(TutorialTemplateRole msg, int offset)
        {
            HttpLoad.inst.LoadImage(msg.roleIcon, roleIcon.GetComponent<UIImage>());
            // All slots are hidden first, so a role with fewer skills than slots leaves the extra
            // ones hidden.
            foreach (var o in skillObjs)
            {
                o.SetActive(false);
            }
            for(var i = 0; i < msg.skillLst.Count; i++)
            {
                // Skills beyond the slot count are dropped; skillNames and skillDes must have at
                // least as many entries as skillObjs.
                if (i >= skillObjs.Length)
                {
                    break;
                }
                skillObjs[i].SetActive(true);
                skillNames[i].SetText(msg.skillLst[i].SkillName + ":");
                skillDes[i].SetText(msg.skillLst[i].SkillDes);
            }
            ResetSize(offset);
        }

        private void ResetSize(int offset)
        {
            RectTransform contentRectTransform = this.contentRectTransform.GetComponent<RectTransform>();
            // The card's height is read before any rebuild, so it acts as a floor and the card
            // never shrinks below it.
            float height = gameObject.GetComponent<RectTransform>().sizeDelta.y;
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
            LayoutGroup[] layoutGroups = contentRectTransform.GetComponentsInChildren<LayoutGroup>();
            if (layoutGroups != null)
            {
                for (int siblingLayoutGroupIndex = 0; siblingLayoutGroupIndex < layoutGroups.Length; ++siblingLayoutGroupIndex)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
                }
            }
            float height2 = this.contentRectTransform.rect.height;
            Vector2 sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
            // Example: current height 200, content 150 and offset 120 give 270; content 50 would
            // keep 200.
            sizeDelta.y = Mathf.Max(height, height2 + offset);
            gameObject.GetComponent<RectTransform>().sizeDelta = sizeDelta;
        }
        
    }
}
