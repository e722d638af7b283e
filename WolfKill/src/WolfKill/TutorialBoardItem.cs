/*
 * Drives a tutorial board card that switches between a folded view (title and icon) and an
 * expanded view (tags, skills and role cards). _detailToggleOn holds the state: in the folded
 * state ShowDetail() only asks WkTutorialMod for the template by id and returns, while the
 * overload that takes the detail expands the card and builds its children once. SetRoomInfo is a
 * separate read-only mode that builds everything at once and hides all buttons. Every content
 * change ends in ResetSize, which rebuilds layouts and sets the card's own height from the
 * content.
 */
using System;
using GameCode.Scripts.Manager;
using SimpleJSON;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using Timer = System.Timers.Timer;

namespace WolfKill
{
    public class TutorialBoardItem: MonoBehaviour{
        /// <summary>
        /// 0 means folded and 1 expanded; DealRightButton and ResetSize both branch on it.
        /// </summary>
        private int _detailToggleOn = 0;

        /// <summary>
        /// Set on the first expansion; later expansions skip LoadChild and reuse the children that
        /// FoldUp only hid.
        /// </summary>
        private bool _detailHasOpened = false;
        
        
        public RectTransform contentRectTransform;
        
        
        [SerializeField] private GameObject _topItemParent;
        
        [SerializeField] private GameObject _topItemObj;
        
        [SerializeField] private GameObject _midObj;
        
        [SerializeField] private GameObject _midItemParent;
        
        [SerializeField] private GameObject _midItemObj;
        
        
        [SerializeField] private GameObject _bottomObj;


        [SerializeField] private UIText _boardTitle;
        
        [SerializeField] private UIImage _boardIcon;
        
        [SerializeField] private UIButton _detailButton;
        
        [SerializeField] private UIButton _foldUpButton;
        
        [SerializeField] private UIButton _bgButton;

        [SerializeField] private GameObject _boardRoleContent;
        
        [SerializeField] private GameObject _boardRoleItem;

        private TutorialTemplateInfo _templateInfo;

        /// <summary>
        /// Card height in the folded state, captured by ResetSize the first time it runs while
        /// folded; the folded card never gets shorter than this.
        /// </summary>
        private float _unShowSizeDeltaY = 0;

        public void ShowDetail()
        {
            // Folded: request the template detail and return without changing the view. Expanded:
            // fold.
            if (_detailToggleOn == 0)
            {
                IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetTemplateById(_templateInfo.id);
                return;
            }
            FoldUp();
        }


        private void OnDisable()
        {
            _detailButton.RemoveListener();
        }

        private void LoadImage(string url, UIImage img, Action callback)
        {
            // LoadGif is given an image that carries a GifTextureContent; the component is added
            // once and reused on later loads.
            if (img.gameObject.GetComponent<GifTextureContent>() == null)
            {
                img.gameObject.AddComponent<GifTextureContent>();
            }
            HttpLoad.inst.LoadGif(url, img,  () =>
            {
                // Native size is applied before the callback so the resize that follows sees the
                // icon's final dimensions.
                img.SetNativeSize();
                callback?.Invoke();
            });
        }

        public void SetRoomInfo(WkTutorialGetTemplateByIdDetail detail, Action callback)
        {
            // Marks the card expanded with every button hidden, builds the children with role
            // offset 120, and after the icon loads resizes with offset 0 before calling the
            // caller's callback.
            _detailToggleOn = 1;
            _detailButton.gameObject.SetActive(false);
            _foldUpButton.gameObject.SetActive(false);
            _bgButton.gameObject.SetActive(false);
            _boardTitle.SetText(detail.templateName);
            var img = _boardIcon.GetComponent<UIImage>();
            LoadChild(detail, 120);
            LoadImage(detail.templateIcon, img, () =>
            {
                ResetSize(0);
                callback?.Invoke();
            });
        }
        
        public void SetInfo(TutorialTemplateInfo templateInfo, int index)
        {
            // The list index is stored on all three buttons as their value.
            _detailButton.value = index;
            _foldUpButton.value = index;
            _bgButton.value = index;
            _templateInfo = templateInfo;
            _boardTitle.SetText(templateInfo.templateName);
            LoadImage(templateInfo.templateIcon, _boardIcon.GetComponent<UIImage>(), () =>
            {
                // Resizes with the default offset of 70 once the icon has its native size.
                ResetSize();
            });
        }

        public void ShowDetail(WkTutorialGetTemplateByIdDetail detail)
        {
            _detailToggleOn = 1;
            DealRightButton();
            
            _topItemParent.SetActive(true);
            _midObj.SetActive(true);
            _bottomObj.SetActive(true);
            // The first call builds the children; any later call only resizes, because the
            // children persist while folded.
            if (_detailHasOpened == false)
            {
                _detailHasOpened = true;
            }
            else
            {
                ResetSize();
                return;
            }
            LoadChild(detail, 120);
            ResetSize();
        }

        private void LoadChild(WkTutorialGetTemplateByIdDetail detail, int roleItemOffset)
        {

            // Old children are destroyed before new ones are cloned, so repeated calls do not
            // stack rows.
            foreach (Transform child in _topItemParent.transform)
            {
                Destroy(child.gameObject);
            }
            
            foreach (var o in detail.tagLst)
            {
                var obj = Instantiate(_topItemObj, _topItemParent.transform);
                obj.SetActive(true);
                // Each tag clone shows its text in the first related object of its UIItem.
                obj.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(o);
            }
            
            foreach (Transform child in _midItemParent.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (var o in detail.skillLst)
            {
                var obj = Instantiate(_midItemObj, _midItemParent.transform);
                obj.SetActive(true);
                // Skill rows show the name with a trailing colon in slot 0 and the description in
                // slot 1.
                obj.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(o.SkillName + ":");
                obj.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>().SetText(o.SkillDes);
            }
            
            foreach (Transform child in _boardRoleContent.transform)
            {
                Destroy(child.gameObject);
            }

            foreach (var o in detail.templateRoles)
            {
                var obj = Instantiate(_boardRoleItem, _boardRoleContent.transform);
                obj.SetActive(true);
                // Each role card sizes itself, adding the given offset to its content height.
                obj.GetComponent<TutorialRoleItem>().SetInfo(o, roleItemOffset);
            }
            
        }


        private void DealRightButton()
        {
            // Expanded shows only the fold button and folded only the detail button; any other
            // value leaves both as they are.
            if (_detailToggleOn == 1)
            {
                _detailButton.gameObject.SetActive(false);
                _foldUpButton.gameObject.SetActive(true);
                return;
            }

            if (_detailToggleOn == 0)
            {
                _detailButton.gameObject.SetActive(true);
                _foldUpButton.gameObject.SetActive(false);
            }
        }
        public void FoldUp()
        {
            _detailToggleOn = 0;
            DealRightButton();
            // Sections are hidden, not destroyed, so the next expansion can reuse them.
            _topItemParent.SetActive(false);
            _midObj.SetActive(false);
            _bottomObj.SetActive(false);
            ResetSize();
        }
        
        
        private void ResetSize(int offset = 70)
        {
            // Saves the folded height once, while it is still positive and unchanged by expansion.
            if (_unShowSizeDeltaY <= 0 && _detailToggleOn == 0)
            {
                _unShowSizeDeltaY = gameObject.GetComponent<RectTransform>().sizeDelta.y;
            }
            RectTransform contentRectTransform = this.contentRectTransform.GetComponent<RectTransform>();
                    // The content is rebuilt once per LayoutGroup found beneath it and once more
                    // after, so nested groups report settled sizes before the height is read.
                    LayoutGroup[] layoutGroups = contentRectTransform.GetComponentsInChildren<LayoutGroup>();
                    if (layoutGroups != null)
                    {
                        for (int siblingLayoutGroupIndex = 0; siblingLayoutGroupIndex < layoutGroups.Length; ++siblingLayoutGroupIndex)
                        {
                            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
                        }
                    }
                    LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
                    float height = this.contentRectTransform.rect.height;
                    Vector2 sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
                    // Folded example: saved height 200 and content 150 give 200. Expanded example:
                    // content 300 with offset 70 gives 370.
                    if (_detailToggleOn == 0)
                    {
                        sizeDelta.y = Math.Max(_unShowSizeDeltaY, height);
                    }
                    else
                    {
                        sizeDelta.y = height + offset;
                    }
                    gameObject.GetComponent<RectTransform>().sizeDelta = sizeDelta;
        }
        
    }
}
