/*
 * Fills a tutorial rule card with a title and one cloned row per script (name and description),
 * then sets the card's height to the header height plus the rebuilt content height plus a fixed
 * margin of 95.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class TutorialRuleItem: MonoBehaviour
    {
        
        public RectTransform contentRectTransform;
        
        public GameObject upObj;
        
        [SerializeField] private GameObject parent;
        
        [SerializeField] private UIText ruleTitle;
        
        [SerializeField] private GameObject ruleItem;
        
        
        
        public void SetInfo(String title, List<TutorialScript> skillInfos)
        {
            ruleTitle.SetText(title);
            var count = skillInfos.Count;
            // Rows are appended to the parent without removing earlier ones, so each call adds to
            // whatever rows are already there.
            for (var i = 0; i < count; i++)
            {
                var obj = Instantiate(ruleItem, parent.transform);
                obj.SetActive(true);
                // Slot 0 of each row's UIItem takes the script name and slot 1 its description.
                obj.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(skillInfos[i].scriptName);
                obj.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>().SetText(skillInfos[i].scriptDesc);
            }
            
            ResetSize();
        }
        
        private void ResetSize()
        {
            // Height of the header object, added on top of the content height below.
            float height = upObj.transform.GetComponent<RectTransform>().sizeDelta.y;
            RectTransform contentRectTransform = this.contentRectTransform.GetComponent<RectTransform>();
            LayoutGroup[] layoutGroups = contentRectTransform.GetComponentsInChildren<LayoutGroup>();
            if (layoutGroups != null)
            {
                // The content is rebuilt once per LayoutGroup found beneath it and once more
                // after, so nested groups settle before their height is read.
                for (int siblingLayoutGroupIndex = 0; siblingLayoutGroupIndex < layoutGroups.Length; ++siblingLayoutGroupIndex)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
                }
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
            float height2 = this.contentRectTransform.rect.height;
            Vector2 sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
            // Example: header 60 and content 300 give a card height of 455.
            sizeDelta.y = height2 + height + 95;
            gameObject.GetComponent<RectTransform>().sizeDelta = sizeDelta;
        }
        
    }
}
