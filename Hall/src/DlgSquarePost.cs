/*
 * Runs a dialog for composing a post made of text with emoji, up to two first-level labels each
 * with at most one sub-label, and either up to six pictures or one video. OnShow subscribes to
 * event-manager messages and requests the label list, which arrives in RefreshLabelsUI; native
 * picker results arrive in RefreshMediaUI, which adds thumbnails or a video preview ahead of a
 * trailing add slot. Selection state lives in the chosen-label list, the per-label sub-label
 * dictionary and the children of the media row, whose count also gives the attachment count. On
 * post, CanSend validates, GetSquarePostData builds the encoded payload, and the post is saved
 * directly or handed off with its media for upload before the dialog closes. OnHide removes the
 * subscriptions OnShow made, and Close resets the selection state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Object = UnityEngine.Object;

public class DlgSquarePost : DlgBase
{
    /// <summary>
    /// Single shared instance through which other code opens and closes this dialog.
    /// </summary>
    public static DlgSquarePost _ins = new DlgSquarePost();
    
    private UIInputField_TMP _uiInputField;
    private RectTransform _zoneRectTransform;
    private SquareGroupGetLabels _squareGroupGetLabels;
    private GameObject _labelContent;
    private GameObject _subLabelContent;
    private GameObject _labelPrefab;
    private GameObject _subLabelPrefab;
    private GameObject _seperateLine;
    private GameObject _subLabel;

    private List<SquareGroupLabel> _squareGroupLabelList;
    private List<SubLabel> _curSubLabelDataList;
    /// <summary>
    /// Maps a first-level label id to the child index of its button under _labelContent, so a click
    /// can find its button again.
    /// </summary>
    private Dictionary<int, int> _labelIdToTransIndexDic = new Dictionary<int, int>();
    /// <summary>
    /// Maps a sub-label id to its child index under _subLabelContent; entries are rewritten each
    /// time the sub-label panel is rebuilt for a different first-level label.
    /// </summary>
    private Dictionary<int, int> _subLabelIdToTransIndexDic = new Dictionary<int, int>();
    /// <summary>
    /// First-level label ids in the order they were chosen; the click handlers keep it at two
    /// entries or fewer, and GetSquarePostData writes them in this order.
    /// </summary>
    private List<int> _chooseLabelList = new List<int>();
    /// <summary>
    /// Chosen sub-label ids per first-level label id; OnSubLabelButtonClick keeps at most one per
    /// label, and deselecting a first-level label drops its entry.
    /// </summary>
    private Dictionary<int, List<int>> _labelIdToSubChooseLabelListDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// First-level label whose sub-labels are currently shown; sub-label clicks are recorded under
    /// this id.
    /// </summary>
    private int _lastSelectLabelId = 0;
    
    private GameObject _addPicOrVideo;
    private GameObject _addItemPrefab;
    /// <summary>
    /// Media mode once something has been added: true for pictures, false for a video.
    /// </summary>
    private bool _isImageChoose = true;
    /// <summary>
    /// True while no media is attached; ChoosePic and ChooseVideo then skip the mixing and count
    /// checks.
    /// </summary>
    private bool _canChooseBoth = true;
    
    private GameObject _uiButtonPost;
    private GameObject _uiButtonPostChoose;
    
    private string _inputText;
    
    private List<MediaData> _mediaDataList;
    
    /// <summary>
    /// Ids of the first-level label and sub-label to preselect, taken from Open's parameter; -1
    /// preselects nothing unless a label has that id.
    /// </summary>
    private int _firstLabelId = -1; // 默认参数
    private int _secondLabelId = -1;
    /// <summary>
    /// Whole seconds of the attached video, set by OnVideoPrepared and sent with the upload.
    /// </summary>
    private long _videoDuration = 0;

    /// <summary>
    /// Visible length of the input, with each known emoji sprite tag counted as one character;
    /// CanSend and RefreshInputField check it against 5 and 300.
    /// </summary>
    int inputViewLen = 0;
    
    /// <summary>
    /// Reads optional preselection ids, loads the prefab and pushes this dialog's name so
    /// NativeBackBtnEvent can tell whether it is on top.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // The parameter must be an object array with at least two entries; Convert.ToInt32
            // turns a null entry into 0.
            object[] paramArray = (object[])param;
            _firstLabelId = Convert.ToInt32(paramArray[0]);
            _secondLabelId = Convert.ToInt32(paramArray[1]);
        }
        
        LoadPrefab("DlgSquarePost", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    
    public override void OnInit(GameObject Go)
    {
        // The prefab's related objects are expected in this fixed order; moving any of them in the
        // prefab shifts every index below.
        var uiRectGameObjects = m_Dlg.relatedGameObject;
        _uiInputField = uiRectGameObjects[0].GetComponent<UIInputField_TMP>();
        _zoneRectTransform = uiRectGameObjects[1].GetComponent<RectTransform>();
        _labelContent = uiRectGameObjects[2];
        _labelPrefab = uiRectGameObjects[3];
        _subLabelContent = uiRectGameObjects[4];
        _seperateLine = uiRectGameObjects[5];
        _subLabel = uiRectGameObjects[6];
        _subLabelPrefab = uiRectGameObjects[7];
        _addPicOrVideo = uiRectGameObjects[8];
        _addItemPrefab = uiRectGameObjects[9];
        
        _uiButtonPostChoose = uiRectGameObjects[10];
        _uiButtonPost = uiRectGameObjects[11];
        _uiButtonPostChoose.gameObject.SetActive(true);
        _uiButtonPost.gameObject.SetActive(false);
        
        // Handlers are keyed by the two numbers; controlID 200 is registered under both 10 and 15,
        // and the media items built in RefreshMediaUI carry controlID 200 for pictures and 700 for
        // a video.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnPostButtonClick);
        SetEvent(10, 200, OnAddButtonClick);
        SetEvent(15, 200, OnMediaItemButtonClick);
        SetEvent(10, 300, OnLabelButtonClick);
        SetEvent(10, 500, OnSubLabelButtonClick);
        SetEvent(15, 600, OnPicOrVideoConcelButtonClick);
        SetEvent(15, 700, OnVideoItemButtonClick);

        _uiInputField.onValueChanged.AddListener(OnInputValueChanged);
    }

    /// <summary>
    /// Works out the visible length and the stored post text from the raw field text, where TMP
    /// shows emoji as sprite tags.
    /// </summary>
    private void OnInputValueChanged(string newValue)
    {
        Debugger.Log("输入框内容变为: " + newValue);
        // Matches every TMP sprite tag, known or not; only tags found as values in EMOJI_TO_TMP
        // are counted and replaced below.
        var regex = new Regex("<sprite[^>]*>");
        var s = regex.Matches(newValue);
        int charNum = 0;
        if (s.Count > 0)
        {
            foreach (var item in s)
            {
                string key = GetKeyByValue(EmojiHelper.EMOJI_TO_TMP, item.ToString());
                if (key != null)
                {
                    // A known tag of, say, 20 characters shows as one glyph, so 19 is subtracted
                    // from the length; unknown tags count at full length.
                    charNum += item.ToString().Length - 1;
                    // Replace swaps every occurrence of the tag, so a repeated tag is fully
                    // replaced on its first match; the later matches still add their share to
                    // charNum.
                    newValue = newValue.Replace(item.ToString(), key);
                }
                Debugger.Log("输入框内容替换为: " + newValue);
            }
        }

        // _inputText keeps the emoji keys rather than the sprite tags, and is what
        // GetSquarePostData encodes.
        _inputText = newValue;
        // Measured on the field's own text, which still holds the tags, so charNum is taken away
        // from that length.
        int viewLen = _uiInputField.text.Length;
        inputViewLen = viewLen - charNum;
        UnityEngine.Debug.LogError($"viewLen :{inputViewLen}");
        if (inputViewLen > 300)
        {
            // Drops the last character of the displayed text and warns when the visible length
            // passes 300.
            _uiInputField.text = _uiInputField.text.Substring(0, _uiInputField.text.Length - 1);
            UIHallUtils.ShowToast("超过字数限制");
        }
    }
    
    /// <summary>
    /// Linear reverse lookup that returns the first key whose value equals the given string in the
    /// dictionary's enumeration order, or null when none does.
    /// </summary>
    string GetKeyByValue(Dictionary<string, string> dictionary, string value)
    {
        foreach (var pair in dictionary)
        {
            if (pair.Value == value)
            {
                return pair.Key;  // 返回第一个与value匹配的key
            }
        }
        return null;  // 如果没有找到匹配的值，返回null
    }
    
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        
        // Removes exactly the listeners OnShow adds, so reopening the dialog does not leave
        // handlers registered twice.
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_GetSquarePostLabels, RefreshLabelsUI);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_GetEmotion, RefreshEmotionView);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_SendEmojiExpression, RefreshInputField);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_SendMediaDataToSquarePost, RefreshMediaUI);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_NotifyChoosePicToSquarePost, ChoosePic);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_NotifyChooseVideoToSquarePost, ChooseVideo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_AliYunOssPostSuccess, AliyunUploadSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(MsgDef.UI_NotifySavePostSuccessToSquarePost, SavePostSuccess);
    }

    public override void Close()
    {
        base.Close();
        
        // Resets chosen labels, sub-labels, media mode, text and video length so the next open
        // starts with nothing selected.
        _labelIdToTransIndexDic.Clear();
        _subLabelIdToTransIndexDic.Clear();
        _chooseLabelList.Clear();
        _labelIdToSubChooseLabelListDic.Clear();
        _canChooseBoth = true;
        _isImageChoose = true;
        _inputText = "";
        inputViewLen = 0;
        // The list is null until the first media batch arrives; it is cleared rather than dropped,
        // so the next RefreshMediaUI appends to the same list.
        _mediaDataList?.Clear();
        _videoDuration = 0;
    }

    public override void OnShow()
    {
        base.OnShow();
        
        // Responses arrive as messages: the label list after the request below, picker results
        // after a native choose call, and picker requests and emoji from other panels.
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_GetSquarePostLabels, RefreshLabelsUI);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_GetEmotion, RefreshEmotionView);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_SendEmojiExpression, RefreshInputField);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_SendMediaDataToSquarePost, RefreshMediaUI);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_NotifyChoosePicToSquarePost, ChoosePic);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_NotifyChooseVideoToSquarePost, ChooseVideo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_AliYunOssPostSuccess, AliyunUploadSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(MsgDef.UI_NotifySavePostSuccessToSquarePost, SavePostSuccess);
        
        // Rebuilds the root once, then again once per LayoutGroup beneath it, so nested groups
        // whose sizes depend on each other get repeated passes.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_zoneRectTransform);

        LayoutGroup[] layoutGroups = _zoneRectTransform.GetComponentsInChildren<LayoutGroup>();
        if (layoutGroups != null)
        {
            for (int i = 0; i < layoutGroups.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(_zoneRectTransform);
            }
        }
        
        // Asks for the label list; RefreshLabelsUI builds the buttons when UI_GetSquarePostLabels
        // comes back.
        Singleton<TW_SquareMod>.Inst.SquareGroupGetLabels(2, -1);
        // Opens the expression panel alongside this dialog; OnCloseButtonClick closes it again.
        DlgSquarePostExpression._ins.Open(null, null, null);

        if (_uiInputField != null)
        {
            // Focuses the field and raises the native keyboard as soon as the dialog shows.
            _uiInputField.Select();
            _uiInputField.ActivateInputFieldNative();
        }
        
    }

    /// <summary>
    /// The handler acts only when the event value is -1, requesting pictures for the free slots.
    /// </summary>
    private void OnAddButtonClick(int a, object b)
    {
        int controlID = Convert.ToInt32(b);

        Debugger.Log("OnAddButtonClick:" + controlID);
        if (controlID == -1)
        {
            // The media row holds at most seven children, six items plus the trailing add slot;
            // with two pictures attached there are three children, so four more may be picked.
            int remainNum = 7 - _addPicOrVideo.transform.childCount;
            Singleton<TW_SquareMod>.Inst.ChoosePictureOrVideoFromNative(false,true,remainNum);
        }
    }

    private void OnMediaItemButtonClick(int a,object b)
    {
        // "empty" marks an item without a file, which opens nothing.
        string url = b as string;
        if (url != "empty")
        {
            DlgShowLocalImage._ins.Open(null, null, url);
        }
    }
    
    
    private void OnVideoItemButtonClick(int a,object b)
    {
        string url = b as string;
        Debugger.Log("OnVideoItemButtonClick:" + url);
        
        if (url != "empty")
        {
            DlgShowLocalVideo._ins.Open(null, null, url);
        }
    }

    /// <summary>
    /// Toggles a first-level label and rebuilds the sub-label panel for whichever chosen label
    /// should be shown; at most two first-level labels can be chosen.
    /// </summary>
    private void OnLabelButtonClick(int a, object b)
    {
        int id = Convert.ToInt32(b);

        // A third different label is refused before any state changes.
        if (_chooseLabelList.Count >= 2 && !_chooseLabelList.Contains(id))
        {
            UIHallUtils.ShowToast("最多只可以选中两个一级标签");
            return;
        }

        // With two chosen, clicking the one not currently shown only switches the sub-label panel
        // to it and keeps both selected.
        if (_chooseLabelList.Count >= 2 && _chooseLabelList.Contains(id) && _lastSelectLabelId != id)
        {
            _lastSelectLabelId = id;
            
            var labelData = _squareGroupLabelList?.Find(data => data.id == id);
            if (labelData != null)
            {
                var subLabels = labelData.subLabels;
                _curSubLabelDataList = subLabels;
                if (subLabels != null)
                {
                    _seperateLine.SetActive(true);
                    _subLabel.SetActive(true);
                    // The panel is cleared before the new buttons are made, so the child indices
                    // written below start at 0.
                    Utils.ClearChild(_subLabelContent.transform);
                    for (int j = 0; j < subLabels.Count; j++)
                    {
                        var label = Object.Instantiate(_subLabelPrefab, _subLabelContent.transform, false);
                        label.SetActive(true);
                        label.GetComponent<UIButton>().value = subLabels[j].id;
                        label.GetComponent<UIButton>().url = subLabels[j].labelName;
                        _subLabelIdToTransIndexDic[subLabels[j].id] = j;
                        var labelItem = label.GetComponent<UIItem>();
                        var chooseLabel = labelItem.relatedGameObject[0];
                        var chooseLabelText = chooseLabel.GetComponent<UIText>();
                        chooseLabelText.SetText(subLabels[j].labelName);

                        // Sub-labels already chosen for this label are highlighted again, so
                        // switching panels back and forth keeps their look.
                        if (_labelIdToSubChooseLabelListDic.TryGetValue(id, out var chosenSubs))
                        {
                            if (chosenSubs.Contains(subLabels[j].id))
                            {
                                label.GetComponent<UIImage>().color = new Color32(252,96,127,255);
                                chooseLabel.GetComponent<UIText>().color = new Color32(255,255,255,255);
                            }
                        }
                        
                        LayoutRebuilder.ForceRebuildLayoutImmediate(_subLabelContent.transform.rectTransform());
                        
                        
                    }
                }
                else
                {
                    _seperateLine.SetActive(false);
                    _subLabel.SetActive(false);
                }
            }

            return;
        }
        
        // The dictionary is filled in RefreshLabelsUI, so this expects the label list to have been
        // built; an unknown id makes the indexer throw.
        var transIndex = _labelIdToTransIndexDic[id];
        var t = _labelContent.transform.GetChild(transIndex);
        var chooses = t.GetComponent<UIItem>().relatedGameObject;
        var subLabel = _squareGroupLabelList?.Find(data => data.id == id);
        List<SubLabel> Subs = null;
        if (subLabel != null)
        {
            Subs= subLabel.subLabels;
        }

        // The second related object being active means the label is currently selected, so this
        // branch deselects it.
        if (chooses[1].activeSelf == true)
        {
            chooses[0].SetActive(true);
            chooses[1].SetActive(false);
            t.GetComponent<UIImage>().color = new Color32(255,255,255,255);
            chooses[2].GetComponent<UIText>().color = new Color32(84,80,109,255);

            _seperateLine.SetActive(false);
            _subLabel.SetActive(false);
            
            // Deselecting a label also forgets its sub-label choice, so selecting it again starts
            // with none.
            if (_labelIdToSubChooseLabelListDic.TryGetValue(id, out var removedSubs))
            {
                _labelIdToSubChooseLabelListDic.Remove(id);
            }

            if (_chooseLabelList.Contains(id))
            {
                _chooseLabelList.Remove(id);

                // If another label remains chosen, its sub-labels are shown and it becomes the
                // label that sub-label clicks apply to; with none left the panel stays hidden.
                if (_chooseLabelList.Count > 0)
                {
                    var idAnotherChoose = _chooseLabelList[0];
                    _lastSelectLabelId = idAnotherChoose;
                    var labelData = _squareGroupLabelList?.Find(data => data.id == idAnotherChoose);
                    if (labelData != null)
                    {
                        var subLabels = labelData.subLabels;
                        _curSubLabelDataList = subLabels;
                        if (subLabels != null)
                        {
                            _seperateLine.SetActive(true);
                            _subLabel.SetActive(true);
                            Utils.ClearChild(_subLabelContent.transform);
                            for (int j = 0; j < subLabels.Count; j++)
                            {
                                var label = Object.Instantiate(_subLabelPrefab, _subLabelContent.transform, false);
                                label.SetActive(true);
                                label.GetComponent<UIButton>().value = subLabels[j].id;
                                label.GetComponent<UIButton>().url = subLabels[j].labelName;
                                _subLabelIdToTransIndexDic[subLabels[j].id] = j;
                                var labelItem = label.GetComponent<UIItem>();
                                var chooseLabel = labelItem.relatedGameObject[0];
                                var chooseLabelText = chooseLabel.GetComponent<UIText>();
                                chooseLabelText.SetText(subLabels[j].labelName);
                                
                                if (_labelIdToSubChooseLabelListDic.TryGetValue(idAnotherChoose, out var anotherChosenSubs))
                                {
                                    if (anotherChosenSubs.Contains(subLabels[j].id))
                                    {
                                        label.GetComponent<UIImage>().color = new Color32(252,96,127,255);
                                        chooseLabel.GetComponent<UIText>().color = new Color32(255,255,255,255);
                                    }
                                }
                                LayoutRebuilder.ForceRebuildLayoutImmediate(_subLabelContent.transform.rectTransform());
                            }
                        }
                        
                    }
                }
            }
        }
        else
        {
            // Selects the label: swaps the indicator, applies the highlight colors and makes it
            // the label shown in the sub-label panel.
            chooses[0].SetActive(false);
            chooses[1].SetActive(true);
            t.GetComponent<UIImage>().color = new Color32(252,96,127,255);
            chooses[2].GetComponent<UIText>().color = new Color32(255,255,255,255);
            
            if (!_chooseLabelList.Contains(id))
            {
                _chooseLabelList.Add(id);
            }

            _lastSelectLabelId = id;
            
            // Labels without sub-labels hide the separator and panel rather than showing an empty
            // row.
            if (Subs != null)
            {
                _seperateLine.SetActive(true);
                _subLabel.SetActive(true);
                Utils.ClearChild(_subLabelContent.transform);
                _curSubLabelDataList = Subs;
                for (int j = 0; j < Subs.Count; j++)
                {
                    var label = Object.Instantiate(_subLabelPrefab, _subLabelContent.transform, false);
                    label.SetActive(true);
                    label.GetComponent<UIButton>().value = Subs[j].id;
                    label.GetComponent<UIButton>().url = Subs[j].labelName;
                    _subLabelIdToTransIndexDic[Subs[j].id] = j;
                    var labelItem = label.GetComponent<UIItem>();
                    var chooseLabel = labelItem.relatedGameObject[0];
                    var chooseLabelText = chooseLabel.GetComponent<UIText>();
                    chooseLabelText.SetText(Subs[j].labelName);
                    
                    if (_labelIdToSubChooseLabelListDic.TryGetValue(id, out var chosenSubs))
                    {
                        if (chosenSubs.Contains(Subs[j].id))
                        {
                            label.GetComponent<UIImage>().color = new Color32(252,96,127,255);
                            chooseLabel.GetComponent<UIText>().color = new Color32(255,255,255,255);
                        }
                    }
                    
                    LayoutRebuilder.ForceRebuildLayoutImmediate(_subLabelContent.transform.rectTransform());
                }
            }
            else
            {
                _seperateLine.SetActive(false);
                _subLabel.SetActive(false);
            }
        }

        
    }

    /// <summary>
    /// Toggles a sub-label under the label in _lastSelectLabelId, keeping at most one chosen:
    /// picking a different one replaces the previous choice.
    /// </summary>
    private void OnSubLabelButtonClick(int a, object b)
    {
        int subId = Convert.ToInt32(b);

        // Creates the per-label list on first use so the add below always has a list to write
        // into.
        if (!_labelIdToSubChooseLabelListDic.TryGetValue(_lastSelectLabelId, out var SubChooseLabelList))
        {
            SubChooseLabelList = new List<int>();
            _labelIdToSubChooseLabelListDic[_lastSelectLabelId] = SubChooseLabelList;
        }
        
        // Example: with sub-label 12 chosen and 15 clicked, 12 is un-highlighted and removed here,
        // then 15 is added below.
        if (SubChooseLabelList.Count >= 1 && !SubChooseLabelList.Contains(subId))
        {
            // Reads the single previously chosen sub-label id, not a label object; its button is
            // found through the index map.
            var labelData = SubChooseLabelList[0];
            var t = _subLabelContent.transform.GetChild(_subLabelIdToTransIndexDic[labelData]);
            var chooses = t.GetComponent<UIItem>().relatedGameObject;
            t.GetComponent<UIImage>().color = new Color32(255,255,255,255);
            chooses[0].GetComponent<UIText>().color = new Color32(84,80,109,255);
            
            if (SubChooseLabelList.Contains(labelData))
            {
                SubChooseLabelList.Remove(labelData);
            }
        }
        
        // Assumes the clicked sub-label is in the current panel, which holds only the shown
        // label's sub-labels.
        var transIndex = _subLabelIdToTransIndexDic[subId];
        var tt = _subLabelContent.transform.GetChild(transIndex);
        var choosesT = tt.GetComponent<UIItem>().relatedGameObject;

        // Clicking the chosen sub-label again clears the choice, leaving that label with none.
        if (SubChooseLabelList.Contains(subId))
        {
            tt.GetComponent<UIImage>().color = new Color32(255,255,255,255);
            choosesT[0].GetComponent<UIText>().color = new Color32(84,80,109,255);
            if (SubChooseLabelList.Contains(subId))
            {
                SubChooseLabelList.Remove(subId);
            }
        }
        else
        {
            tt.GetComponent<UIImage>().color = new Color32(252,96,127,255);
            choosesT[0].GetComponent<UIText>().color = new Color32(255,255,255,255);

            if (!SubChooseLabelList.Contains(subId))
            {
                SubChooseLabelList.Add(subId);
            }
        }
    }

    /// <summary>
    /// Removes the attached item whose delete button carries the given path, then shows the add
    /// slot again.
    /// </summary>
    private void OnPicOrVideoConcelButtonClick(int a, object b)
    {
        string url = b as string;
        Debugger.Log("OnPicOrVideoConcelButtonClick before:" + _addPicOrVideo.transform.childCount);
        for (int i = 0; i < _addPicOrVideo.transform.childCount; i++)
        {
            var child = _addPicOrVideo.transform.GetChild(i);
            // Only the first item with a matching path is removed.
            if (child.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIButton>().url == url)
            {
                // DestroyImmediate takes the child out at once, so the child counts and the
                // last-child lookup below already see it gone.
                Object.DestroyImmediate(child.gameObject);
                break;
            }
        }
        
        LayoutRebuilder.ForceRebuildLayoutImmediate(_addPicOrVideo.transform.rectTransform());
        // The add slot sits last in the row, so this re-shows it after a removal, including when
        // the row was full.
        _addPicOrVideo.transform.GetChild(_addPicOrVideo.transform.childCount-1).gameObject.SetActive(true);
        Debugger.Log("OnPicOrVideoConcelButtonClick after:" + _addPicOrVideo.transform.childCount);
        // Once only the add slot remains, pictures or a video may be chosen again.
        if (_addPicOrVideo.transform.childCount == 1)
        {
            _canChooseBoth = true;
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(_zoneRectTransform);
    }
    /// <summary>
    /// Builds the first-level label buttons from the response and preselects the label and
    /// sub-label passed to Open, moving each to the front of its list first.
    /// </summary>
    private void RefreshLabelsUI(object b = null)
    {
        var e = b as SquareGroupGetLabels;
        if (e != null)
        {
            // _squareGroupLabelList and e.data are the same list, so the reordering below also
            // changes the order the loop walks.
            _squareGroupLabelList = e.data;
            bool firstLabelIsTop = false;
            // Example: labels with ids 4, 7, 9 and _firstLabelId 7 become 7, 4, 9, and 7 is shown
            // first and preselected.
            var defaultFirstLabel = _squareGroupLabelList?.Find(a => a.id == _firstLabelId);
            if (defaultFirstLabel != null)
            {
                var firstIndex = _squareGroupLabelList.IndexOf(defaultFirstLabel);
                _squareGroupLabelList.RemoveAt(firstIndex);
                _squareGroupLabelList.Insert(0, defaultFirstLabel);
                firstLabelIsTop = true;
            }
            if (e.data != null)
            {
                for (int i = 0; i < e.data.Count; i++)
                {
                    var label = Object.Instantiate(_labelPrefab, _labelContent.transform, false);
                    label.SetActive(true);
                    label.GetComponent<UIButton>().value = e.data[i].id;
                    label.GetComponent<UIButton>().url = e.data[i].labelName;
                    // The index equals the child position only while _labelContent holds no other
                    // children when the buttons are created.
                    _labelIdToTransIndexDic[e.data[i].id] = i;
                    var labelItem = label.GetComponent<UIItem>();
                    var chooseLabel = labelItem.relatedGameObject[2];
                    var chooseLabelText = chooseLabel.GetComponent<UIText>();
                    chooseLabelText.SetText(e.data[i].labelName);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(_labelContent.transform.rectTransform());
                    
                    // Only the front entry, and only when it was moved there, gets the selected
                    // look and becomes the chosen and shown label.
                    if (i == 0 & firstLabelIsTop)
                    {
                        var defaultIndex = e.data[i].id;
                        labelItem.relatedGameObject[0].SetActive(false);
                        labelItem.relatedGameObject[1].SetActive(true);
                        label.GetComponent<UIImage>().color = new Color32(252,96,127,255);
                        chooseLabel.GetComponent<UIText>().color = new Color32(255,255,255,255);
                        if (!_chooseLabelList.Contains(defaultIndex))
                        {
                            _chooseLabelList.Add(defaultIndex);
                        }

                        _lastSelectLabelId = defaultIndex;

                        if (e.data[i].subLabels != null)
                        {
                            var subLabels = e.data[i].subLabels;
                            _seperateLine.SetActive(true);
                            _subLabel.SetActive(true);
                            Utils.ClearChild(_subLabelContent.transform);
                            _curSubLabelDataList = subLabels;
                            
                            // The sub-label matching _secondLabelId is moved to the front of this
                            // label's own list and preselected.
                            var defaultSub = subLabels.Find(a => a.id == _secondLabelId);
                            bool subIsTop = false;
                            if (defaultSub != null)
                            {
                                var subIndex = subLabels.IndexOf(defaultSub);
                                subLabels.RemoveAt(subIndex);
                                subLabels.Insert(0, defaultSub);
                                subIsTop = true;
                            }
                            
                            for (int j = 0; j < subLabels.Count; j++)
                            {
                                var subLabel = Object.Instantiate(_subLabelPrefab, _subLabelContent.transform, false);
                                subLabel.SetActive(true);
                                subLabel.GetComponent<UIButton>().value = subLabels[j].id;
                                subLabel.GetComponent<UIButton>().url = subLabels[j].labelName;
                                _subLabelIdToTransIndexDic[subLabels[j].id] = j;
                                var subLabelItem = subLabel.GetComponent<UIItem>();
                                var subLabelChooseLabel = subLabelItem.relatedGameObject[0];
                                var subLabelChooseLabelText = subLabelChooseLabel.GetComponent<UIText>();
                                subLabelChooseLabelText.SetText(subLabels[j].labelName);
                                
                                if (j == 0 & subIsTop)
                                {
                                    // Records the preselected sub-label under the preselected
                                    // label, the same structure OnSubLabelButtonClick writes.
                                    if (!_labelIdToSubChooseLabelListDic.TryGetValue(_lastSelectLabelId, out var a))
                                    {
                                        a = new List<int>();
                                        _labelIdToSubChooseLabelListDic[_lastSelectLabelId] = a;
                                    }
                                    
                                    subLabel.GetComponent<UIImage>().color = new Color32(252,96,127,255);
                                    subLabelChooseLabel.GetComponent<UIText>().color = new Color32(255,255,255,255);
                                    if (!a.Contains(subLabels[j].id))
                                    {
                                        a.Add(subLabels[j].id);
                                    }
                                }
                                LayoutRebuilder.ForceRebuildLayoutImmediate(_subLabelContent.transform.rectTransform());
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Subscribed in OnShow but has no body, so this message changes nothing here.
    /// </summary>
    private void RefreshEmotionView(object b = null)
    {
    }

    /// <summary>
    /// Handles a request to pick pictures, enforcing that pictures and a video are never mixed and
    /// that at most six pictures are attached.
    /// </summary>
    private void ChoosePic(object b = null)
    {
        if (_canChooseBoth)
        {
            // Nothing is attached yet, so all six picture slots are offered.
            Singleton<TW_SquareMod>.Inst.ChoosePictureOrVideoFromNative(false,true,6);
        }
        else
        {
            // A video is already attached, so pictures are refused.
            if (!_isImageChoose)
            {
                UIHallUtils.ShowToast("图片和视频不能同时选择");
                return;
            }
            
            // Seven children means six pictures plus the add slot, so the row is full.
            if (_addPicOrVideo.transform.childCount >= 7)
            {
                UIHallUtils.ShowToast("最多只能选择6张照片");
                return;
            }
            
            // Same slot count as OnAddButtonClick: seven minus the current children, add slot
            // included.
            int remainNum = 7 - _addPicOrVideo.transform.childCount;
            Singleton<TW_SquareMod>.Inst.ChoosePictureOrVideoFromNative(false, true, remainNum);
        }
    }

    /// <summary>
    /// Handles a request to pick a video, allowing only one and never alongside pictures.
    /// </summary>
    private void ChooseVideo(object b = null)
    {
        Debugger.Log("ChooseVideo:" + _canChooseBoth);
        
        // The same flag pair and count as this method's other picker call, used when nothing is
        // attached.
        if (_canChooseBoth)
        {
            Singleton<TW_SquareMod>.Inst.ChoosePictureOrVideoFromNative(true,false,1);
        }
        else
        {
            if (_isImageChoose)
            {
                UIHallUtils.ShowToast("视频和图片不能同时选择");
                return;
            }
            // In video mode the row already holds the video and the add slot, so a second video is
            // refused here.
            if (_addPicOrVideo.transform.childCount >= 1)
            {
                UIHallUtils.ShowToast("只能选择一个视频");
                return;
            }

            Singleton<TW_SquareMod>.Inst.ChoosePictureOrVideoFromNative(true, false, 1);
        }
    }

    /// <summary>
    /// Subscribed in OnShow but has no body, so this message changes nothing here.
    /// </summary>
    private void AliyunUploadSuccess(object b = null)
    {
    }

    /// <summary>
    /// Sends the post without attachments, passing the payload fields from GetSquarePostData with
    /// fixed values for the others.
    /// </summary>
    private void SavePost(SquarePostData squarePostData)
    {
        Singleton<TW_SquareMod>.Inst.SquareSavePost(squarePostData.PostContent,squarePostData.Bizid,-1,squarePostData.LabelStr,"","",-1,1,squarePostData.AttachmentCount);
    }

    /// <summary>
    /// Builds the payload: URL-encoded text, URL-encoded label string, an id hashed from time and
    /// machine, and the attachment count.
    /// </summary>
    private SquarePostData GetSquarePostData()
    {
        var encoder = System.Text.Encodings.Web.UrlEncoder.Create();
        string labelStr = "";
        // MD5 over the current UTC time as a string joined with AppConst.ClientMac.
        string encodeBizid = FileUploadUtil.GetMD5Hash(DateTime.UtcNow + AppConst.ClientMac);
        // The first label always gets a sub-label slot: its chosen sub-label id, or -1, followed
        // by a semicolon.
        if (_chooseLabelList.Count > 0)
        {
            labelStr += _chooseLabelList[0];

            if (_labelIdToSubChooseLabelListDic.TryGetValue(_chooseLabelList[0], out var a))
            {
                if (a.Count > 0)
                {
                    labelStr += string.Format(",{0};", a[0]);
                }
                else
                {
                    labelStr += ",-1;";
                }
            }
            else
            {
                labelStr += ",-1;";
            }

            // Later labels get ",sub;" only when a sub-label is chosen; example: labels [3, 8]
            // with sub-label 12 under 3 and none under 8 give "3,12;8", and with 20 under 8 give
            // "3,12;8,20;".
            for (int i = 1; i < _chooseLabelList.Count; i++)
            {
                labelStr += string.Format("{0}", _chooseLabelList[i]);
                
                if (_labelIdToSubChooseLabelListDic.TryGetValue(_chooseLabelList[i], out var b))
                {
                    if (b.Count > 0)
                    {
                        labelStr += string.Format(",{0};", b[0]);
                    }
                }
            }
        }

        // Encodes the text with emoji keys, not sprite tags, as stored by OnInputValueChanged.
        string postContent = encoder.Encode(_inputText);
        string labelEncode = encoder.Encode(labelStr);
        
        // The count leaves out the trailing add slot, so one video gives 1 and three pictures give
        // 3.
        return new SquarePostData
        {
            PostContent = postContent,
            Bizid = encodeBizid,
            LabelStr = labelEncode,
            AttachmentCount = _addPicOrVideo.transform.childCount - 1
        };

    }
    
    
    /// <summary>
    /// Earlier way of adding a picker batch; unlike RefreshMediaUI it replaces _mediaDataList and
    /// adds only as many pictures as there are free slots.
    /// </summary>
    private void RefreshMediaUI_Old(object b = null)
    {
        var e = b as List<MediaData>;
        _mediaDataList = e;
        if (e != null && e.Count > 0)
        {
            if (e[0].mediaType == 0)
            {
                _isImageChoose = true;
                _canChooseBoth = false;

                int num = 0;
                // Example: with four children, three slots are free, so a batch of five adds only
                // three.
                int remainNum = 7 - _addPicOrVideo.transform.childCount;
                if (e.Count > remainNum)
                {
                    num = remainNum;
                }
                else
                {
                    num = e.Count;
                }

                Transform lastItem = null;
                // The add slot is found as the last child and hidden while items are appended
                // after it.
                if (_addPicOrVideo.transform.childCount <= 6)
                {
                    lastItem = _addPicOrVideo.transform.GetChild(_addPicOrVideo.transform.childCount - 1);
                    lastItem.gameObject.SetActive(false);
                }

                for (int i = 0; i < num; i++)
                {
                    var item = e[i];
                    var trueUrl = item.path;
                    //因为api拿到的url开头带了 file://
                    if (trueUrl.StartsWith("file://"))
                    {
                        trueUrl = trueUrl.Substring(6);
                    }
                    var newItem = Object.Instantiate(_addItemPrefab, _addPicOrVideo.transform, false);
                    newItem.GetComponent<UIButton>().controlID = 200;
                    newItem.GetComponent<UIButton>().url = trueUrl;
                    newItem.GetComponent<UIButton>().value = i;
                    newItem.SetActive(true);
                    var everyItem = newItem.GetComponent<UIItem>().relatedGameObject;
                    everyItem[0].SetActive(true);
                    everyItem[2].SetActive(false);
                    everyItem[1].SetActive(false);
                    everyItem[3].SetActive(true);
                    everyItem[3].GetComponent<UIButton>().url = trueUrl;
                    
                    
                    var localImageItem = everyItem[0].GetComponent<UIImage>();
                    //开启contentsizefiter渲染
                    everyItem[0].GetComponent<ContentSizeFitter>().enabled = true;
                    // Thumbnails are 220 wide with height kept in proportion; a 1080 by 1920
                    // picture gives 220 by 391.
                    LoadThumbnailToImage(localImageItem, trueUrl, 220, (int)(220f * item.height / item.width));
                }

                // The add slot goes back to the end and is shown only while fewer than seven
                // children exist.
                if (lastItem != null)
                {
                    lastItem.SetAsLastSibling();
                    if (_addPicOrVideo.transform.childCount < 7)
                    {
                        lastItem.gameObject.SetActive(true);
                    }
                }
            }
            else if (e[0].mediaType == 1)
            {
                _isImageChoose = false;
                _canChooseBoth = false;
                
                // In video mode the row holds only the add slot, so the first child is that slot.
                var lastItem = _addPicOrVideo.transform.GetChild(0);
                lastItem.gameObject.SetActive(false);
                
                var newItem = Object.Instantiate(_addItemPrefab, _addPicOrVideo.transform, false);
                newItem.SetActive(true);
                lastItem.SetAsLastSibling();
                var everyItem = newItem.GetComponent<UIItem>().relatedGameObject;
                everyItem[0].SetActive(false);
                everyItem[2].SetActive(true);
                var video = everyItem[2].GetComponent<VideoPlayer>();
                
                var trueUrl = e[0].path;
                //因为api拿到的url开头带了 file://
                if (trueUrl.StartsWith("file://"))
                {
                    trueUrl = trueUrl.Substring(6);
                }
                var button = newItem.GetComponent<UIButton>();
                button.controlID = 700;
                button.url = trueUrl;

                var deleteButton = everyItem[3];
                deleteButton.SetActive(true);
                deleteButton.GetComponent<UIButton>().url = trueUrl;
                
                video.url = "file:///" + trueUrl;

                if (System.IO.File.Exists(trueUrl))
                {
                    Debugger.Log("DlgLogin OnShow exist:" + trueUrl);

                    video.aspectRatio = VideoAspectRatio.FitInside;

                    video.url = "file:///" + trueUrl;
                    video.frame = 1L;

                    video.prepareCompleted += OnVideoPrepared;
                    video.Prepare();
                    video.Play();
                    video.Pause();
                }
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(_addPicOrVideo.transform.rectTransform());
        }
    }

    /// <summary>
    /// Adds a batch of picked media to the row: pictures as thumbnails, or one video with a
    /// preview, and appends the batch to _mediaDataList for OnPostButtonClick.
    /// </summary>
    private void RefreshMediaUI(object b = null)
    {
        if (b == null)
        {
            return;
        }

        var e = b as List<MediaData>;
        if (e == null || e.Count == 0)
        {
            return;
        }
        
        // Appending keeps entries from earlier batches, so later lookups by path find every
        // attached item.
        if (_mediaDataList == null)
        {
            _mediaDataList = e;
        }else
        {
            _mediaDataList.AddRange(e);
        }

        // The first entry's type decides how the whole batch is shown; 0 is handled as pictures
        // and 1 as a video.
        int mediaType = e[0].mediaType;
        
        
        if (mediaType == 0)
        {
            _isImageChoose = true;
            _canChooseBoth = false;

            Transform lastItem = null;
            // With six or fewer children the last one is the add slot, which is hidden while items
            // are appended after it.
            if (_addPicOrVideo.transform.childCount <= 6)
            {
                lastItem = _addPicOrVideo.transform.GetLastChild();
                Utils.SafeActive(lastItem, false);
            }

            // Adds every entry in the batch; the six-picture limit relies on the picker having
            // been asked for no more than the free slots.
            for (int i = 0; i < e.Count; i++)
            {
                var item = e[i];
                var trueUrl = item.path;
                //因为api拿到的url开头带了 file://
                if (trueUrl.StartsWith("file://"))
                {
                    trueUrl = trueUrl.Substring(6);
                }
                var newItem = Object.Instantiate(_addItemPrefab, _addPicOrVideo.transform, false);
                var uiButton = newItem.GetComponent<UIButton>();
                uiButton.controlID = 200;
                uiButton.url = trueUrl;
                // The value is the position within this batch, not within the whole row.
                uiButton.value = i;
                newItem.SetActive(true);
                var everyItem = newItem.GetComponent<UIItem>().relatedGameObject;
                everyItem[0].SetActive(true);
                everyItem[2].SetActive(false);
                everyItem[1].SetActive(false);
                everyItem[3].SetActive(true);
                everyItem[3].GetComponent<UIButton>().url = trueUrl;
                
                
                var localImageItem = everyItem[0].GetComponent<UIImage>();
                //开启contentsizefiter渲染
                everyItem[0].GetComponent<ContentSizeFitter>().enabled = true;
                // Width fixed at 220 and height scaled by the picture's ratio; a 1080 by 1920
                // picture gives 220 by 391.
                LoadThumbnailToImage(localImageItem, trueUrl, 220, (int)(220f * item.height / item.width));
            }

            // Moves the add slot back to the end and shows it only while fewer than seven children
            // exist, so six pictures hide it.
            if (lastItem != null)
            {
                lastItem.SetAsLastSibling();
                
                Utils.SafeActive(lastItem, _addPicOrVideo.transform.childCount < 7);
            }
        }
        else if (mediaType == 1)
        {
            _isImageChoose = false;
            _canChooseBoth = false;
            
            // Video mode is reached only from an empty row, so the first child is the add slot; it
            // is hidden and moved after the new item.
            var lastItem = _addPicOrVideo.transform.GetFirstChild();
            Utils.SafeActive(lastItem, false);
            
            var newItem = Object.Instantiate(_addItemPrefab, _addPicOrVideo.transform, false);
            Utils.SafeActive(newItem, true);
            // The add slot stays last but hidden, so the row holds two children and the attachment
            // count is 1.
            lastItem.SetAsLastSibling();
            var everyItem = newItem.GetComponent<UIItem>().relatedGameObject;
            everyItem[0].SetActive(false);
            everyItem[2].SetActive(true);
            var video = everyItem[2].GetComponent<VideoPlayer>();
            
            var trueUrl = e[0].path;
            //因为api拿到的url开头带了 file://
            if (trueUrl.StartsWith("file://"))
            {
                trueUrl = trueUrl.Substring(6);
            }
            var button = newItem.GetComponent<UIButton>();
            button.controlID = 700;
            button.url = trueUrl;

            var deleteButton = everyItem[3];
            deleteButton.SetActive(true);
            deleteButton.GetComponent<UIButton>().url = trueUrl;
            
            // The stripped path is turned back into a file URL for the player.
            video.url = "file:///" + trueUrl;

            // The preview is prepared only if the file exists at the stripped path; otherwise the
            // item shows without a frame and no duration is recorded.
            if (System.IO.File.Exists(trueUrl))
            {
                Debugger.Log("DlgLogin OnShow exist:" + trueUrl);

                video.aspectRatio = VideoAspectRatio.FitInside;

                video.url = "file:///" + trueUrl;
                video.frame = 1L;

                // OnVideoPrepared records the length once the player is ready; the handler is
                // added to this item's own player.
                video.prepareCompleted += OnVideoPrepared;
                video.Prepare();
                video.Play();
                video.Pause();
            }
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(_addPicOrVideo.transform.rectTransform());
    }

    /// <summary>
    /// Stores the prepared video's length truncated to whole seconds, so 12.8 seconds becomes 12.
    /// </summary>
    void OnVideoPrepared(VideoPlayer source)
    {
        // 获取视频长度（单位为秒）
        double videoLength = source.length;
        _videoDuration = (long)videoLength;  // 将 double 类型的秒转换为 long 类型的秒
        Debugger.Log("OnVideoPrepared====:" + videoLength);
    }

    /// <summary>
    /// Coroutine that waits for the end of the frame, puts the player's current texture on the
    /// first row item's raw image material and then stops the player.
    /// </summary>
    IEnumerator WaitForFirstFrame(VideoPlayer videoPlayer)
    {
        // 等待第一帧显示
        yield return new WaitForEndOfFrame();

        Texture videoTexture = videoPlayer.texture;
        // Reads the first child of the media row, which is the video item in video mode.
        UIRawImage img = _addPicOrVideo.transform.GetChild(0).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIRawImage>();
        if (img != null)
        {
            img.material.mainTexture = videoTexture;
        }
        videoPlayer.Stop();
    }
    
    /// <summary>
    /// Appends an emoji sent by the expression panel after turning it into its TMP form; the change
    /// then goes through OnInputValueChanged, which recounts the length.
    /// </summary>
    private void RefreshInputField(object b = null)
    {
        string Emoij = b as string;
        Emoij = EmojiHelper.ReplaceEmojiToTMPText(Emoij);
        // Refuses the emoji once the visible length has reached 300.
        if (inputViewLen >=300)
        {
            UIHallUtils.ShowToast("超过字数限制");
            return;
        }
        _uiInputField.text += Emoij;
    }

    /// <summary>
    /// Closes this dialog and the expression panel, shows the bottom bar, and pops this dialog's
    /// name only if it is on top of the name stack.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        DlgSquarePostExpression._ins.Close();
        DlgBottom._ins.Open(null, null, null);
        // Both checks guard the stack: it may be empty, or another dialog may have pushed its name
        // since this one opened.
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }
    }

    /// <summary>
    /// Returns false with a message for the first failed check: fewer than five visible characters,
    /// then no chosen first-level label.
    /// </summary>
    bool CanSend(out string error)
    {
        error = null;
        if (inputViewLen < 5)
        {
            error = "请添加描述（5-300字）";
        }else  if (_chooseLabelList == null || _chooseLabelList.Count <= 0)
        {
            error = "请选择帖子标签";
        }
        return string.IsNullOrEmpty(error);
    }

    /// <summary>
    /// Validates, builds the payload, then either uploads the attachments with it or saves the post
    /// directly, and closes the dialog in both cases.
    /// </summary>
    private void OnPostButtonClick(int a, object b)
    {
        if (!CanSend(out var error))
        {
            UIHallUtils.ShowToast(error);
            return;
        }
        var squarePostData = GetSquarePostData();

        // More than one child means at least one attachment besides the add slot.
        if (_addPicOrVideo.transform.childCount > 1)
        {
            List<MediaData> mediaDataList = new List<MediaData>();
            long videoDuration = 0;
            // Stops before the last child, the add slot.
            for (int i = 0; i < _addPicOrVideo.transform.childCount - 1; i++)
            {
                var child = _addPicOrVideo.transform.GetChild(i);
                var childUrl = child.GetComponent<UIButton>().url;
                if (!string.IsNullOrEmpty(childUrl))
                {
                    if (childUrl != "empty")
                    {
                        // Matches either the picker's raw path or that path with its first six
                        // characters removed, the same strip used when the item was made.
                        MediaData mediaData = _mediaDataList.Find(data => data.path == childUrl || (data.path.StartsWith("file://") && data.path.Substring(6) == childUrl));
                        if (mediaData.mediaType == 1)
                        {
                            // A post holds at most one video, so its recorded duration is passed
                            // along; picture-only posts send 0.
                            videoDuration = _videoDuration;
                        }
                        mediaDataList.Add(mediaData);
                    }
                }
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(MsgDef.UI_NotifyPostProgressShow, 1);
            // The payload goes with the upload; saving the post itself is left to the upload side.
            Singleton<TW_SquareMod>.Inst.UploadMediaAttachment(mediaDataList,videoDuration, squarePostData);
        }
        else
        {
            SavePost(squarePostData);
        }
        // Closes at once, without waiting for the upload or save to finish.
        OnCloseButtonClick(0, null);
    }

    /// <summary>
    /// Closes the dialog when the save-success message arrives.
    /// </summary>
    private void SavePostSuccess(object b = null)
    {
        OnCloseButtonClick(0, null);
    }

    /// <summary>
    /// Reacts to the device back button only while this dialog's name is on top of the stack.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        // 判断当前的顶层界面是不是自己
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
    
    /// <summary>
    /// Reads an image file, decodes it and returns a scaled copy no wider than maxWidth for
    /// landscape images or no taller than maxHeight otherwise; returns null if the file is missing
    /// or cannot be decoded.
    /// </summary>
    public async Task<Texture2D> LoadThumbnailAsync(string filePath, int maxWidth, int maxHeight)
    {
        // 确保文件存在
        if (!File.Exists(filePath))
        {
            Debugger.LogError("文件 " + filePath + " 不存在。");
            return null;
        }

        // 读取原始图片的字节数据
        byte[] rawImageData = await File.ReadAllBytesAsync(filePath);
        
        // 创建Texture2D
        Texture2D sourceTexture = new Texture2D(2, 2);
        sourceTexture.name = "LoadThumbnailAsyncTex";
        
        // LoadImage resizes the 2 by 2 placeholder to the decoded image, so its size is known only
        // after this call.
        if (!sourceTexture.LoadImage(rawImageData))
        {
            Debugger.LogError("无法加载图片 " + filePath + "。");
            Object.Destroy(sourceTexture);
            return null;
        }

        // 计算缩放比例
        float aspect = (float)sourceTexture.width / sourceTexture.height;
        
        // Landscape images take maxWidth and derive the height; others take maxHeight and derive
        // the width, so a 1080 by 1920 image with maxHeight 391 gives 220 by 391.
        int thumbWidth, thumbHeight;

        // 保持宽高比进行缩放
        if (sourceTexture.width > sourceTexture.height)
        {
            thumbWidth = maxWidth;
            thumbHeight = Mathf.RoundToInt(maxWidth / aspect);
        }
        else
        {
            thumbHeight = maxHeight;
            thumbWidth = Mathf.RoundToInt(maxHeight * aspect);
        }

        // 创建一个新的Texture2D以保存缩略图
        Texture2D thumbnail = new Texture2D(thumbWidth, thumbHeight);
        thumbnail.name= "LoadThumbnailAsync_thumbnail";

        // 进行缩放操作
        Graphics.ConvertTexture(sourceTexture, thumbnail);
        // The full-size source is destroyed once copied, leaving only the thumbnail; the caller
        // owns the returned texture.
        Object.Destroy(sourceTexture);
        
        return thumbnail;
    }
    
    
    /// <summary>
    /// Fire-and-forget: loads the thumbnail and, if one was produced, sets it on the image as a
    /// sprite centered on its pivot.
    /// </summary>
    public async void LoadThumbnailToImage(UIImage targetImage,string filePath, int maxWidth, int maxHeight)
    {
        // 异步加载缩略图
        Texture2D thumbnailTexture = await LoadThumbnailAsync(filePath, maxWidth, maxHeight);

        // A null texture from a missing or undecodable file leaves the image unchanged.
        if (thumbnailTexture != null)
        {
            // 创建Sprite并设置Image的显示
            Sprite thumbnailSprite = Sprite.Create(thumbnailTexture, new Rect(0, 0, thumbnailTexture.width, thumbnailTexture.height), Vector2.one * 0.5f);
            targetImage.sprite = thumbnailSprite;
        }
    }
}
