/*
 * Builds three groups of filter toggles from a FollowRoomToggle, tracks them by condition id, and
 * reports the selected ids as a comma-separated string. InitData creates the toggles and the two
 * collapsible sections, then calls InitSelect, which resets to the collapsed view with the default
 * selection and fires the owner's callback. The owner then reads GetConditionStr after each
 * change. FollowMaskItem animates a section's height, and FollowConditionItem wraps one cloned
 * toggle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class FollowRoomInfoCondition : MonoBehaviour
    {
        public RectTransform contentRect;

        public Transform shortToggleTrans;

        public Transform longToggleTrans;

        public UIText txtMate;
        public Transform mateTrans;

        public Transform playerTrans;

        public UIText txtGame;
        public Transform gameTrans;

        public Transform detailsBtnIconTrans;
        public UIText txtDetailsBtn;
        public GameObject clearBtnGo;

        /// <summary>
        /// Keyed by condition id across all three groups, so an id repeated between groups, or a
        /// second InitData without Clear, makes Add throw.
        /// </summary>
        Dictionary<int, FollowConditionItem> itemDic = new Dictionary<int, FollowConditionItem>();
        /// <summary>
        /// Holds the two collapsible sections under the keys "txtMate" and "game", which
        /// SetDetailCondition reads.
        /// </summary>
        Dictionary<string, FollowMaskItem> maskItemDic = new Dictionary<string, FollowMaskItem>();

        FollowRoomToggle toggleData;
        Action callAction;

        bool isDetails;

        public void InitData(FollowRoomToggle data, Action action,int conId)
        {
            toggleData = data;
            callAction = action;

            txtMate.text = data.mateConditionType.name;
            maskItemDic.Add("txtMate", new FollowMaskItem(txtMate.transform.parent, 97));
            for (int i = 0; i < data.mateConditionType.conditions.Count; i++)
            {
                // Each group gets its own control id (base plus 1, 2 or 3), so the owner can tell
                // the groups apart in click handlers.
                FollowConditionItem item = new FollowConditionItem(GameObject.Instantiate(shortToggleTrans, mateTrans).gameObject);
                item.SetData(data.mateConditionType.conditions[i], conId + 1);
                itemDic.Add(data.mateConditionType.conditions[i].id, item);
            }

            for (int i = 0; i < data.playerConditionType.conditions.Count; i++)
            {
                FollowConditionItem item = new FollowConditionItem(GameObject.Instantiate(shortToggleTrans, playerTrans).gameObject);
                item.SetData(data.playerConditionType.conditions[i], conId + 2);
                itemDic.Add(data.playerConditionType.conditions[i].id, item);
            }

            txtGame.text = data.gameTypeConditionType.name;
            for (int i = 0; i < data.gameTypeConditionType.conditions.Count; i++)
            {
                FollowConditionItem item = new FollowConditionItem(GameObject.Instantiate(longToggleTrans, gameTrans).gameObject);
                item.SetData(data.gameTypeConditionType.conditions[i], conId + 3);
                itemDic.Add(data.gameTypeConditionType.conditions[i].id, item);
            }
            // The game section's maximum height grows with its row count: 7 conditions give Ceil(7
            // / 3f) = 3 rows and a height of 100 + 300 = 400.
            float row = Mathf.Ceil(data.gameTypeConditionType.conditions.Count / 3f);
            maskItemDic.Add("game", new FollowMaskItem(gameTrans.parent, 100 + row * 100));

            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);

            InitSelect();
        }

        public void InitSelect()
        {
            isDetails = false;

            SetDetailCondition(isDetails);
            foreach (var item in itemDic)
            {
                // Only the condition with id 2012 starts selected; all others are switched off.
                item.Value.SetSelected(item.Key == 2012);
            }
            callAction?.Invoke();
        }

        /// <summary>
        /// Three cases apply. Expanding animates both sections open, collapsing through the button
        /// animates them shut, and a reset with isPlay false snaps them to zero height without a
        /// tween.
        /// </summary>
        void SetDetailCondition(bool isDetails, bool isPlay = false)
        {
            if(isDetails)
            {
                maskItemDic["txtMate"].SetStatus(true);
                maskItemDic["game"].SetStatus(true);
            }
            else if (isPlay)
            {
                maskItemDic["txtMate"].SetStatus(false);
                maskItemDic["game"].SetStatus(false);
            }
            else
            {
                maskItemDic["txtMate"].SetMinHeight();
                maskItemDic["game"].SetMinHeight();
            }

            playerTrans.gameObject.SetActive(!isDetails);
            // The icon is flipped vertically when collapsed, and the button label switches between
            // two texts.
            detailsBtnIconTrans.localScale = isDetails ? Vector2.one : new Vector2(1f, -1f);
            txtDetailsBtn.text = isDetails ? "收起筛选" : "更多筛选";
            clearBtnGo.SetActive(isDetails);

            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);
        }

        #region UITouch
        public void OnClickDetailsBtn(int _, object __)
        {
            isDetails = !isDetails;
            SetDetailCondition(isDetails, true);
        }

        public void OnClickClearBtn(int _, object __)
        {
            foreach (var item in itemDic)
            {
                item.Value.SetSelected(false);
            }
            callAction?.Invoke();
        }

        public void ClearConditionByType(int conId , int value)
        {
            // value must be a key in itemDic. Nothing is cleared unless the clicked toggle is
            // currently on.
            if(itemDic[value].IsOn())
            {
                // Only conId % 1000 matters. A remainder of 2 deselects every game-type condition,
                // 3 deselects every player condition, and any other remainder clears nothing.
                int typeId = conId % 1000;
                if(typeId == 2)
                {
                    for (int i = 0; i < toggleData.gameTypeConditionType.conditions.Count; i++)
                    {
                        int id = toggleData.gameTypeConditionType.conditions[i].id;
                        itemDic[id].SetSelected(false);
                    }
                }else if(typeId == 3)
                {
                    for (int i = 0; i < toggleData.playerConditionType.conditions.Count; i++)
                    {
                        int id = toggleData.playerConditionType.conditions[i].id;
                        itemDic[id].SetSelected(false);
                    }
                }
            }
        }

        public string GetConditionStr()
        {
            StringBuilder sb = new StringBuilder();
            // Ids of every switched-on toggle are joined with commas in the dictionary's
            // enumeration order. For example, ids 5 and 2012 on give "5,2012" if 5 enumerates
            // first; nothing on gives an empty string.
            foreach (var item in itemDic)
            {
                if (item.Value.IsOn())
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(item.Key.ToString());
                }
            }
            return sb.ToString();
        }

        public void Clear()
        {
            // Only the bookkeeping and running tweens are dropped; the cloned toggle objects stay
            // in the hierarchy.
            itemDic.Clear();
            foreach (var item in maskItemDic.Values)
            {
                item.Clear();
            }
            maskItemDic.Clear();

            callAction = null;
        }
        #endregion
    }

    class FollowConditionItem
    {
        GameObject go;

        UIToggle toggle;
        UIText textSelect;
        UIText textGray;
        
        public FollowConditionItem(GameObject go)
        {
            this.go = go;
            UIItem uiItem = go.GetComponent<UIItem>();
            toggle = go.GetComponent<UIToggle>();
            // The prefab must carry a UIItem whose first two related objects hold the selected and
            // grey labels; both get the same name.
            textSelect = uiItem.relatedGameObject[0].GetComponent<UIText>();
            textGray = uiItem.relatedGameObject[1].GetComponent<UIText>();
        }

        public void SetData(FollowRoomCondition data, int conId)
        {
            toggle.controlID = conId;
            toggle.value = data.id;
            textSelect.text = data.name;
            textGray.text = data.name;
            go.name = data.id.ToString();
            go.SetActive(true);

        }

        public void SetSelected(bool isSelect)
        {
            toggle.isOn = isSelect;
        }

        public bool IsOn()
        {
            return toggle.isOn;
        }
    }

    class FollowMaskItem
    {
        Tweener tween;
        RectTransform rectTransform;
        float maxHeight;
        public FollowMaskItem(Transform trans, float maxHeight)
        {
            this.maxHeight = maxHeight;
            rectTransform = trans.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Width is fixed at 1080 in every state. Any running tween is killed first so it cannot
        /// overwrite the size set here.
        /// </summary>
        public void SetMaxHeight()
        {
            tween.Kill();
            rectTransform.sizeDelta = new Vector2(1080, maxHeight);
        }

        public void SetMinHeight()
        {
            tween.Kill();
            rectTransform.sizeDelta = new Vector2(1080, 0);
        }

        public void SetStatus(bool isShow)
        {
            // Animates to full or zero height over 0.3 seconds and keeps the tween so later snaps
            // or Clear can stop it.
            tween = rectTransform.DOSizeDelta(isShow ? new Vector2(1080, maxHeight) : new Vector2(1080, 0), 0.3f);
        }

        public void Clear()
        {
            if (tween != null)
            {
                tween.Kill();
            }
        }
    }
}
