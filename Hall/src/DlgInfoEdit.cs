/*
 * Profile editing screen that fetches the user's edit data from TW_MyMod, draws it into the bound
 * text, image, video and photo widgets, and sends each edit back to the server. OnInit binds
 * widgets by fixed index in Dlg.relatedGameObject and registers click handlers. OnShow then
 * triggers DoReloadPage, whose fetched UserInfoEditData is kept in _infoEditData and rendered by
 * UpdatePageText. Edits come back through picker and editor callbacks, which change _infoEditData
 * and redraw. Text fields are changed before the server confirms and rolled back on failure, while
 * birthday, gender, photo and video changes are applied only after success or by refetching. Media
 * picks use the native picker: a handler is registered on SDKMessage.OpenPhoto just before the
 * picker opens, and it removes itself on the first result.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UObject = UnityEngine.Object;

public class DlgInfoEdit : DlgBase
{
    /// <summary>
    /// Single shared instance whose fields, including the cloned photo items, survive between
    /// openings, which is why OnInit destroys earlier clones.
    /// </summary>
    public static DlgInfoEdit _ins = new DlgInfoEdit();

    private double _cacheSize = 0;

    //头像
    UIImage headImage = null;

    // 视屏认证
    UIText videoAuthText = null;

    // 形象照片
    UIText imageText = null;

    // 昵称
    UIText nicknameText = null;

    // 年龄
    UIText ageText = null;

    // 性别
    UIText genderText = null;

    // 标签
    UIText tagsText = null;

    // 标签红点
    GameObject tagTip = null;

    // 兴趣爱好
    UIText hobbyText = null;
    UIText hobbyTipText = null;

    // 个人简介
    UIText profileText = null;
    UIText profileTipText = null;

    // qq
    UIText qqText = null;
    UIText qqTipText = null;

    // 微信
    UIText wechatText = null;
    UIText wechatTipText = null;

    // 身高
    UIText heightText  = null;
    UIText heightTipText = null;

    // 体重
    UIText weightText  = null;
    UIText weightTipText = null;

    GameObject videoItem = null;
    UIScrollView videoScrollView = null;
    RectTransform videoContainer = null;
    GameObject videoSubItem = null;
    List<GameObject> videoSubItemList = null;

    // 亲密照片
    GameObject photoItem = null;
    UIScrollView photoScrollView = null;
    RectTransform photoContainer = null;
    GameObject photoSubItem = null;
    List<GameObject> photoSubItemList = null;

    // 总的根节点
    RectTransform allContainer = null;

    private VideoPlayer videoPlayer = null;


    /// <summary>
    /// Last data fetched by DoReloadPage; edit callbacks mutate it in place and UpdatePageText
    /// redraws from it, so it must be set before any redraw.
    /// </summary>
    private UserInfoEditData _infoEditData;

    /// <summary>
    /// Where the screen was opened from, taken from Open's param; 0 (also after Clear) makes GoBack
    /// reopen the bottom bar, and any other value makes it dispatch a refresh event instead.
    /// </summary>
    private int Pageindex;

    // -------------------UI初始化START--------------------------
    public override void OnInit(GameObject go)
    {
        // Id 2 on a UI click is the back button; ids 1000, 100 and 101 below route to row clicks,
        // the avatar and the verification video.
        base.SetEvent((int)NewEventType.UICLICK, 2, GoBack);

        // Bindings depend on the prefab's relatedGameObject order: indices 0 to 18 are texts and
        // the tag dot, 19 the avatar, 20 to 23 the video row, 24 to 27 the photo row, 28 the page
        // root and 29 the video player.
        GameObject[] obj = Dlg.relatedGameObject;
        this.videoAuthText = obj[0].GetComponent<UIText>();
        this.imageText = obj[1].GetComponent<UIText>();
        this.nicknameText = obj[2].GetComponent<UIText>();
        this.ageText = obj[3].GetComponent<UIText>();
        this.genderText = obj[4].GetComponent<UIText>();
        this.tagsText = obj[5].GetComponent<UIText>();
        this.tagTip = obj[6];
        this.hobbyText = obj[7].GetComponent<UIText>();
        this.hobbyTipText = obj[8].GetComponent<UIText>();
        this.profileText = obj[9].GetComponent<UIText>();
        this.profileTipText = obj[10].GetComponent<UIText>();
        this.qqText = obj[11].GetComponent<UIText>();
        this.qqTipText = obj[12].GetComponent<UIText>();
        this.wechatText = obj[13].GetComponent<UIText>();
        this.wechatTipText = obj[14].GetComponent<UIText>();
        this.heightText = obj[15].GetComponent<UIText>();
        this.heightTipText = obj[16].GetComponent<UIText>();
        this.weightText = obj[17].GetComponent<UIText>();
        this.weightTipText = obj[18].GetComponent<UIText>();

        this.headImage = obj[19].GetComponent<UIImage>();

        this.videoItem = obj[20];
        this.videoScrollView = obj[21].GetComponent<UIScrollView>();
        this.videoContainer = obj[22].GetComponent<RectTransform>();
        this.videoSubItem = obj[23];
        // OnInit can run again on the same singleton, so clones made for an earlier prefab
        // instance are destroyed before the lists restart empty.
        if (this.videoSubItemList != null && this.videoSubItemList.Count > 0)
        {
            for (int i = 0; i < this.videoSubItemList.Count; i++)
            {
                GameObject.Destroy(this.videoSubItemList[i]);
            }
            this.videoSubItemList.Clear();
        }

        this.videoSubItemList = new List<GameObject>();

        this.photoItem = obj[24];
        this.photoScrollView = obj[25].GetComponent<UIScrollView>();
        this.photoContainer = obj[26].GetComponent<RectTransform>();
        this.photoSubItem = obj[27];
        if (this.photoSubItemList != null && this.photoSubItemList.Count > 0)
        {
            for (int i = 0; i < this.photoSubItemList.Count; i++)
            {
                GameObject.Destroy(this.photoSubItemList[i]);
            }
            this.photoSubItemList.Clear();
        }
        this.photoSubItemList = new List<GameObject>();

        this.allContainer = obj[28].GetComponent<RectTransform>();

        this.videoPlayer = obj[29].GetComponent<VideoPlayer>();

        SetEvent((int)NewEventType.UICLICK, 1000, OnItemClick);
        SetEvent((int)NewEventType.UICLICK, 100, OnHeadClick);
        SetEvent((int)NewEventType.UICLICK, 101, OnAuthVideoClick);
    }

    public override void Open(Action closeF, Transform trs, object param)
    {

        //param 跳转来源  已绑定手机  编辑姓名
        if (param != null)
            Pageindex = Convert.ToInt32(param);
        Debugger.LogError(Pageindex);
        StatusBarController.Inst.Show();
        // The bottom bar stays closed while this page is open and is reopened by GoBack when
        // Pageindex is 0.
        DlgBottom._ins.Close();
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.Setting;
  
        LoadPrefab("DlgInfoEdit", closeF, trs, "");
        // The dialog name is pushed so GoBack and NativeBackBtnEvent can tell whether this page is
        // on top.
        UINameStack.Push(this.mz_Name);
        TopUIName = UINameStack.Peek();
    }

    #region 当show出来之后触发



    public override void OnShow()
    {
        base.OnShow();
        // Each show refetches the data, so changes made elsewhere appear when the page returns.
        this.DoReloadPage();
    }

    public override void Clear()
    {
        base.Clear();
        this.Pageindex = 0;
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Drops a pending photo-pick listener so a late picker result is not handled after the
        // page is hidden; the video and avatar listeners are removed only by their own handlers.
        AMessageProcess.DelMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnPhotoFinish);
    }

    public void DoReloadPage()
    {

        // The fetch is asynchronous and RefreshPage runs in its callback, so widgets keep their
        // old contents until the data arrives.
        IxsaRa.Singleton<TW_MyMod>.Inst.GetUserInfoEditPage(delegate (UserInfoEditData infoEditdata)
        {
            this.RefreshPage(infoEditdata);
        });
    }

    private void RefreshPage(UserInfoEditData infoEditdata)
    {
        this._infoEditData = infoEditdata;
        // A description awaiting review comes back with the five-character pending prefix; it is
        // cut off so the field and the editor show only the user's own text.
        if (_infoEditData.desc.StartsWith("（审核中）"))
        {
            _infoEditData.desc = _infoEditData.desc.Substring(5);
        }
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(this._infoEditData.avatar, Tp<UIImage>.Get(this.headImage));

        this.UpdatePageText();
    }

    /// <summary>
    /// 更新页面文本
    /// </summary>
    void UpdatePageText()
    {
        //视频个数
        videoAuthText.text = "(" + (string.IsNullOrEmpty(_infoEditData.video) ? "0" : "1") + "/1)";
        //形象照片
        imageText.text = string.Format("({0}/5)", _infoEditData.photo.Count);

        // With no video, the row and its item are hidden. Otherwise the player is pointed at the
        // URL, set to frame 1, then started and paused at once. The item shows its marker only
        // while video_check is 0, plus the status text from GetCheckStr.
        if (string.IsNullOrEmpty(_infoEditData.video))
        {
            videoItem.SetActive(false);
            videoSubItem.SetActive(false);
        }
        else
        {
            videoItem.SetActive(true);
            videoScrollView.horizontal = false;

            videoSubItem.SetActive(true);
            videoPlayer.url = _infoEditData.video;
            videoPlayer.frame = 1;
            videoPlayer.Play();
            videoPlayer.Pause();
            videoSubItem.GetComponent<UIItem>().relatedGameObject[1].SetActive(_infoEditData.video_check == 0);
            videoSubItem.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>().SetText(this.GetCheckStr(_infoEditData.video_check));
        }

        //相册照片
        if (_infoEditData.photo == null || _infoEditData.photo.Count <= 0)
        {
            this.photoItem.SetActive(false);
        }
        else
        {
            this.photoItem.SetActive(true);
            // The template stays hidden; visible items are clones parented to photoContainer.
            photoSubItem.SetActive(false);
            for (int i = 0; i < _infoEditData.photo.Count; i++)
            {

                // Clones are pooled: one is created only when the list is shorter than the photo
                // count, and existing ones are reused on later redraws.
                if (this.photoSubItemList.Count <= i)
                {
                    GameObject ncpi = UnityEngine.Object.Instantiate(this.photoSubItem, photoContainer);
                    this.photoSubItemList.Add(ncpi);
                }


                this.photoSubItemList[i].SetActive(true);
                var itm = photoSubItemList[i].GetComponent<UIItem>();
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(this._infoEditData.photo[i].image, itm.relatedGameObject[0].GetComponent<UIImage>());
                // Child 1 marks a photo whose state is 0; child 2 is its delete button.
                itm.relatedGameObject[1].SetActive(_infoEditData.photo[i].state == 0);
                // id is copied into a loop-local so each listener deletes its own photo. Listeners
                // are cleared first, because a reused clone would otherwise keep the handler from
                // its previous photo and run both.
                int id = _infoEditData.photo[i].id;
                itm.relatedGameObject[2].GetComponent<UIButton>().onClick.RemoveAllListeners();
                itm.relatedGameObject[2].GetComponent<UIButton>().onClick.AddListener(() =>
                {
                    this.DeletePhoto(id);
                }
                  );
            }

            // Surplus clones are hidden, not destroyed: with 5 pooled items and 3 photos, items 3
            // and 4 are deactivated.
            if (photoSubItemList.Count > _infoEditData.photo.Count)
            {
                for (int i = _infoEditData.photo.Count; i < photoSubItemList.Count; i++)
                {
                    photoSubItemList[i].SetActive(false);

                }

            }

            // Layout is rebuilt now so the container width is current; horizontal scrolling is
            // enabled only when that width exceeds the scroll view's own width.
            LayoutRebuilder.ForceRebuildLayoutImmediate(photoContainer);
            if (this.photoContainer.rect.width > this.photoScrollView.GetComponent<RectTransform>().rect.width)
            {
                this.photoScrollView.horizontal = true;

            }
            else
            {
                this.photoScrollView.horizontal = false;
            }

        }

        // 昵称
        this.nicknameText.text = _infoEditData.nickname;
        // 年龄
        this.ageText.text = _infoEditData.age.ToString();
        // 性别
        this.genderText.text = _infoEditData.sex == 1 ? "男" : _infoEditData.sex == 2 ? "女" : "未知";

        // 标签
        this.tagsText.text = string.Format("({0}/{1})", _infoEditData.label_data.label_num, _infoEditData.label_data.label_total_num);
        // 标签红点
        this.tagTip.SetActive(_infoEditData.label_data.is_true != 0);

        // 兴趣爱好
        this.hobbyText.text = _infoEditData.interest;
        // Each optional field pairs its value text with a placeholder tip that is shown only while
        // the value is null or empty.
        this.hobbyTipText.text = "请输入兴趣爱好";
        this.hobbyTipText.gameObject.SetActive(string.IsNullOrEmpty(_infoEditData.interest));

        // 个人简介
        this.profileText.text = _infoEditData.desc;
        this.profileTipText.text = "用一句话介绍一下自己吧，限30字";
        this.profileTipText.gameObject.SetActive(string.IsNullOrEmpty(_infoEditData.desc));

        // QQ
        this.qqText.text = _infoEditData.qq;
        this.qqTipText.text = "请输入您的qq号码";
        this.qqTipText.gameObject.SetActive(string.IsNullOrEmpty(_infoEditData.qq));

        // 微信
        this.wechatText.text = _infoEditData.wx;
        this.wechatTipText.text = "请输入您的微信号";
        this.wechatTipText.gameObject.SetActive(string.IsNullOrEmpty(_infoEditData.wx));

        // 身高
        this.heightText.text = _infoEditData.height + " cm";
        // The unit is appended even to an empty value, so an unset height shows just " cm" while
        // the tip shows the unit alone.
        this.heightTipText.text = "cm";
        this.heightTipText.gameObject.SetActive(string.IsNullOrEmpty(_infoEditData.height));

        // 体重
        this.weightText.text = _infoEditData.weight + " kg";
        this.weightTipText.text = "kg";
        this.weightTipText.gameObject.SetActive(string.IsNullOrEmpty(_infoEditData.weight));

        // The whole page is rebuilt after the text changes so row heights follow the new content.
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.allContainer);
    }


    #endregion

    /// <summary>
    /// 删除形象照片
    /// </summary>
    /// <param name="id"></param>
    void DeletePhoto(int id)
    {
        // The local list changes only after the server reports success. The photo is looked up
        // again by id because a refetch may have replaced the list since the button was set up. If
        // the id is gone, nothing is removed, but the page is still redrawn.
        IxsaRa.Singleton<TW_MyMod>.Inst.DelPhoto(id.ToString(), (bool result, string msg) =>
        {
            if (result)
            {
                int index = -1;
                for (int i = 0; i < _infoEditData.photo.Count; i++)
                {
                    if (_infoEditData.photo[i].id == id)
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1)
                {
                    _infoEditData.photo.RemoveAt(index);
                }
                this.UpdatePageText();
                UIHallUtils.ShowToast("删除成功");
            }
            else
            {
                UIHallUtils.ShowToast(msg);
            }
        });
    }

    /// <summary>
    /// 用于处理点击某一项的时候跳转到不同的地方
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void OnItemClick(int a, object b)
    {
        // The clicked row's payload is its row number, from 1 (video) to 12 (weight). Rows 1, 2,
        // 4, 5 and 6 open their own picker; the others build a SingleItemEditInfo for the shared
        // text editor.
        int value = Convert.ToInt32(b);

        SingleItemEditInfo singleItemEditInfo = null;
        switch (value)
        {
            //视频认证
            case 1:
                this.OnClickSelectVideo();
                break;

            //形象照片
            case 2:
                this.OnClickSelectPicture();
                break;
            //昵称
            case 3:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "修改昵称",
                    curValue = _infoEditData.nickname,
                    placeHolder = "请输入您的昵称",
                    label = "起一个好听的名字吧!",
                    fullSize = false,
                    valueType = SinglePropertyValueType.String
                };
                break;
            //年龄
            case 4:
                // The picker starts at the stored birth date and is limited from year 1900 up to
                // the current UTC time; its result arrives in OnDateEditCallback.
                DlgDatePicker._ins.Open(null, null, new DatePickData
                {
                    defaultDateTime = new DateTime(_infoEditData.year, this._infoEditData.month, _infoEditData.day),
                    MinDateTime = new DateTime(1900, 1, 1),
                    MaxDateTime = DateTime.UtcNow,
                    title = "出生时间",
                    callback = OnDateEditCallback

                });
                break;

            //性别
            case 5:
                DlgGenderPicker._ins.Open(null, null, new GenderPickData
                {
                    title = "选择性别",
                    callback = OnDGenderEditCallback,
                    curValue = this._infoEditData.sex
                });
                break;
            //标签
            case 6:
                DlgLabelItemEdit._ins.Open(null, null, new LabelItemEditInfo
                {
                    callback = OnLabelEditCallback
                });
                break;
            //兴趣爱好
            case 7:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "兴趣爱好",
                    curValue = _infoEditData.interest,
                    placeHolder = "修改兴趣爱好",
                    label = "请简述您的兴趣爱好",
                    fullSize = true,
                    valueType = SinglePropertyValueType.String
                };
                break;
            //个人简介
            case 8:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "个人简介",
                    curValue = _infoEditData.desc,
                    placeHolder = "修改个人简介",
                    label = "用一句话介绍下自己吧，限制30字以内",
                    fullSize = true,
                    valueType = SinglePropertyValueType.String
                };
                break;
            //QQ
            case 9:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "修改QQ",
                    curValue = _infoEditData.qq,
                    placeHolder = "请输入您的QQ",
                    label = "请填写正确的QQ号!",
                    fullSize = false,
                    valueType = SinglePropertyValueType.Number
                };
                break;
            //微信
            case 10:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "修改微信号",
                    curValue = _infoEditData.wx,
                    placeHolder = "请输入您的微信号",
                    label = "请填写正确的微信号!",
                    fullSize = false,
                    valueType = SinglePropertyValueType.NoChineseCharacters
                };
                break;
            //身高
            case 11:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "修改身高",
                    curValue = _infoEditData.height,
                    placeHolder = "请输入您的身高",
                    label = "请填写真实身高!",
                    fullSize = false,
                    valueType = SinglePropertyValueType.Number
                };
                break;

            //体重
            case 12:
                singleItemEditInfo = new SingleItemEditInfo()
                {
                    title = "修改体重",
                    curValue = _infoEditData.weight,
                    placeHolder = "请输入您的体重",
                    label = "请填写真实体重!",
                    fullSize = false,
                    valueType = SinglePropertyValueType.Number
                };
                break;
        }

        if (singleItemEditInfo != null)
        {
            // operateId carries the row number so OnEditCallback can tell which field the returned
            // text belongs to.
            singleItemEditInfo.operateId = value;
            singleItemEditInfo.callback = OnEditCallback;
            DlgSingleItemEdit._ins.Open(null, null, singleItemEditInfo);
        }
    }

    void OnEditCallback(bool update, int id, string value)
    {
        if (!update)
            return;
        // Text edits are applied optimistically: the old value is saved, the new one is written
        // into _infoEditData, and the server call is made. UpdatePageText at the end shows the new
        // value at once. On failure, UpdateUserInfo's callback restores the saved value and
        // redraws.
        string oldValue = "";
        int oldIntValue;
        switch (id)
        {
            case 3:
                oldValue = _infoEditData.nickname;
                _infoEditData.nickname = value;
                UpdateUserInfo("nickname", value, () =>
                {
                    _infoEditData.nickname = oldValue;
                });
                break;
            case 4:
                oldIntValue = _infoEditData.age;
                // Age is parsed from the returned text, and that same text is sent to the server.
                _infoEditData.age = int.Parse(value);
                UpdateUserInfo("age", value, () =>
                {
                    _infoEditData.age = oldIntValue;
                });
                break;
            case 5:

                // Gender text is mapped to the stored code (male 1, female 2, unknown 0); any
                // other text is ignored.
                if (value == "男" || value == "女" || value == "未知")
                {
                    oldIntValue = _infoEditData.sex;
                    var toValue = value == "男" ? 1 : value == "女" ? 2 : 0;
                    _infoEditData.sex = toValue;
                    UpdateUserInfo("sex", toValue.ToString(), () =>
                    {
                        _infoEditData.sex = oldIntValue;
                    });
                }
                break;
            case 7:
                oldValue = _infoEditData.interest;

                _infoEditData.interest = value;
                UpdateUserInfo("interest", value, () =>
                {
                    _infoEditData.interest = oldValue;
                });
                break;
            case 8:
                oldValue = _infoEditData.desc;
                _infoEditData.desc = value;
                UpdateUserInfo("desc", value, () =>
                {
                    _infoEditData.desc = oldValue;
                });
                break;
            case 9:
                oldValue = _infoEditData.qq;
                _infoEditData.qq = value;
                UpdateUserInfo("qq", value, () =>
                {
                    _infoEditData.qq = oldValue;
                });
                break;
            case 10:
                oldValue = _infoEditData.wx;
                _infoEditData.wx = value;
                UpdateUserInfo("wx", value, () =>
                {
                    _infoEditData.wx = oldValue;
                });
                break;
            case 11:
                oldValue = _infoEditData.height;
                _infoEditData.height = value;
                UpdateUserInfo("height", value, () =>
                {
                    _infoEditData.height = oldValue;
                });
                break;
            case 12:
                oldValue = _infoEditData.weight;
                _infoEditData.weight = value;
                UpdateUserInfo("weight", value, () =>
                {
                    _infoEditData.weight = oldValue;
                });
                break;
        }
        this.UpdatePageText();
    }

    void OnDateEditCallback(bool update, DateTime value)
    {
        if (!update)
            return;

        // Unlike text edits, the birthday is committed locally only after the server accepts it as
        // a yyyy-MM-dd string, and age is then recomputed from the new date.
        IxsaRa.Singleton<TW_MyMod>.Inst.UpdateUserInfo("birthday", value.ToString("yyyy-MM-dd"), (bool result, string reason) =>
        {
            if (result)
            {
                _infoEditData.year = value.Year;
                this._infoEditData.month = value.Month;
                this._infoEditData.day = value.Day;
                _infoEditData.age = CalculateAge(value);
                this.UpdatePageText();
            }
            else
            {
                UIHallUtils.ShowToast(reason);
            }
        });
    }

    void OnDGenderEditCallback(bool update, int value)
    {
        if (!update)
            return;
        // Choosing the current gender again sends no request.
        if (value == this._infoEditData.sex)
            return;
        IxsaRa.Singleton<TW_MyMod>.Inst.UpdateUserInfo("sex", value.ToString(), (bool result, string reason) =>
        {
            if (result)
            {
                _infoEditData.sex = value;
                this.UpdatePageText();
            }
            else
            {
                UIHallUtils.ShowToast(reason);
            }
        });
    }

    void OnLabelEditCallback(bool update, int value)
    {
        if (!update)
            return;
        // Only the selected count is stored locally; label_total_num and the red dot keep their
        // fetched values until the next reload.
        _infoEditData.label_data.label_num = value;

        this.UpdatePageText();
    }

    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void GoBack(int a, object b)
    {
        // The name is popped only if this page is on top, so another dialog's entry is never
        // removed; TopUIName then follows the new top.
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == this.mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }

        // With Pageindex 0, the bottom bar closed by Open is reopened; otherwise a refresh event
        // is dispatched instead.
        if (Pageindex == 0)
        {
            DlgBottom._ins.Open();
        }
        else
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("REFRENSH_USERMAIN_INFOMATION", null);
        }
        this.Close();
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The system back button acts only while this dialog is on top of the name stack.
        if (TopUIName == this.mz_Name)
        {
            this.GoBack(0, null);
        }
    }

    /// <summary>
    /// 选择认证视频
    /// </summary>
    async void OnClickSelectVideo()
    {
        // The listener must be registered before the picker opens; OnVideoFinish removes it on the
        // first result, so each pick is handled once.
        AMessageProcess.AddMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnVideoFinish);
        RALBETOR.Photo(1, true, true, false, "更新认证视频", true, 1);
        return;
    }

    async void OnVideoFinish(string param)
    {
        // It removes itself first because OpenPhoto is shared with the photo and avatar pickers,
        // so a lingering listener would also handle their results.
        AMessageProcess.DelMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnVideoFinish);
        SDKBackData sdkdata = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(param);
        Debugger.Log($"OnVideoFinish {param}");
        // A null result or an empty media list ends here without a request.
        if (sdkdata == null || sdkdata.mediaList.Count <= 0)
        {
            return;
        }

        var mdata = sdkdata.mediaList[0];
        // Only the first selected item is used. Its local path is preferred, with the url as
        // fallback, and if both are empty nothing is uploaded.
        string path = mdata.path;
        if (string.IsNullOrEmpty(path))
            path = mdata.url;
        if (string.IsNullOrEmpty(path))
            return;
        if (path.StartsWith("file://"))
        {
            path = path.Substring(6);
        }

        // Files over 20 * 1024 * 1024 = 20,971,520 bytes are rejected with a toast; a path that
        // does not exist locally skips this check and is uploaded as it is.
        if (System.IO.File.Exists(path) && System.IO.File.ReadAllBytes(path).Length > ((20 * 1024) * 1024))
        {
            UIHallUtils.ShowToast("文件大小超过20MB");
            return;
        }

        // On success the page is refetched rather than patched, so the video URL and review state
        // come from the server; a failure shows nothing.
        IxsaRa.Singleton<TW_MyMod>.Inst.UploadVideo(path, (bool result, string msg) =>
        {
            if (result)
            {
                this.DoReloadPage();
            }
        });

    }

    /// <summary>
    /// Uploads a video path with the same reload-on-success handling as OnVideoFinish, but without
    /// the size check.
    /// </summary>
    void DoUpdateVideo(string path)
    {
        Debugger.Log("认证视频的地址===================||=====================" + path);
        IxsaRa.Singleton<TW_MyMod>.Inst.UploadVideo(path, (bool result, string msg) =>
        {
            if (result)
            {
                this.DoReloadPage();
            }
        });
    }

    /// <summary>
    /// Maps a review state to its label: 0 pending, 1 passed, 2 failed, and any other value is
    /// shown as passed.
    /// </summary>
    string GetCheckStr(int value)
    {
        switch (value)
        {
            case 0: return "审核中";
            case 1: return "审核通过";
            case 2: return "审核未通过";
            default:return "审核通过";
        }

    }

    /// <summary>
    /// Bottom sheet with two actions: the index passed back is 0 for modify and 1 for delete, and
    /// the warning flag is set only for delete.
    /// </summary>
    void OnAuthVideoClick(int arg1, object arg2)
    {
        string cancel = "取消";
        Action<int> itemClick = (int value) =>
        {
            DoVideoOperate(value);
        };
        var items = new List<string>();
        items.Add("修改");
        items.Add("删除");

        var warns = new List<bool>();
        warns.Add(false);
        warns.Add(true);

        UIHallUtils.ShowBottomMessageBox(cancel, itemClick, items, warns);
    }

    //操作视频
    void DoVideoOperate(int operation)
    {
        //change
        if (operation == 0)
        {
            OnClickSelectVideo();
        }
        else if (operation == 1)
        {
            // On success the video is cleared locally and video_check reset, so UpdatePageText
            // hides the video row without a refetch.
            IxsaRa.Singleton<TW_MyMod>.Inst.DelVideo((bool result, string msg) =>
            {
                if (result)
                {
                    UIHallUtils.ShowToast("删除成功");
                    this._infoEditData.video = string.Empty;
                    this._infoEditData.video_check = 0;
                    this.UpdatePageText();
                }
                else
                {
                    UIHallUtils.ShowToast(msg);
                }
            });
        }
    }

    /// <summary>
    /// 选择形象图片
    /// </summary>
    void OnClickSelectPicture()
    {
        // Same listener-then-picker order as the video flow, with OnPhotoFinish as the one-shot
        // handler; OnHide also removes this listener.
        AMessageProcess.AddMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnPhotoFinish);
        RALBETOR.Photo(1, true, false, false, "更新个性图片");
    }

    async void OnPhotoFinish(string param)
    {
        AMessageProcess.DelMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnPhotoFinish);
        SDKBackData sdkdata = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(param);
        if (sdkdata == null || sdkdata.mediaList.Count <= 0)
        {
            return;
        }
        var mdata = sdkdata.mediaList[0];
        Debugger.Log($"OnPhotoFinish {param}");
        string path = mdata.path;
        if (string.IsNullOrEmpty(path))
            path = mdata.url;
        if (string.IsNullOrEmpty(path))
            return;
        if (path.StartsWith("file://"))
        {
            path = path.Substring(6);
        }

        // Path handling matches OnVideoFinish, but no size limit is checked before UploadPhoto.
        IxsaRa.Singleton<TW_MyMod>.Inst.UploadPhoto(path, (bool result, string msg) =>
        {
            if (result)
            {
                this.DoReloadPage();
            }
        });
    }

    void OnHeadClick(int arg1, object arg2)
    {
        // A one-shot OnHeadFinish listener is registered before the avatar picker opens.
        AMessageProcess.AddMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnHeadFinish);
        RALBETOR.Photo(1, true, false, true, "更换头像", true, 1, 1);
    }

    async void OnHeadFinish(string param)
    {
        AMessageProcess.DelMessageListenerStr((int)SDKMessage.OpenPhoto, this.OnHeadFinish);
        SDKBackData sdkdata = Newtonsoft.Json.JsonConvert.DeserializeObject<SDKBackData>(param);
        Debugger.Log($"OnPhotoFinish {param}");
        if (sdkdata == null || sdkdata.mediaList.Count <= 0)
        {
            return;
        }
        var mdata = sdkdata.mediaList[0];

        string path = mdata.path;
        if (string.IsNullOrEmpty(path))
            path = mdata.url;
        if (string.IsNullOrEmpty(path))
            return;
        if (path.StartsWith("file://"))
        {
            path = path.Substring(6);
        }

        // After a successful avatar upload, the page is refetched, player index info is requested
        // again and hall user info is marked as not loaded.
        IxsaRa.Singleton<TW_MyMod>.Inst.AvatarUpload(path, (bool result, string msg) =>
        {
            if (result)
            {
                this.DoReloadPage();
                IxsaRa.Singleton<TW_PlayerMod>.Inst.GetIndxInfo(null);
                IxsaRa.Singleton<TW_HallMod>.Inst.UserInfoLoaded = false;
            }
        });
    }
    #region 更新用户信息

    /// <summary>
    /// callback restores the previous local value and runs only on failure, followed by a redraw.
    /// On success the new value is already stored; a nickname change also marks hall user info
    /// as stale.
    /// </summary>
    void UpdateUserInfo(string type, string value, Action callback)
    {
        IxsaRa.Singleton<TW_MyMod>.Inst.UpdateUserInfo(type, value, (bool result, string reason) =>
        {
            if (result)
            {
                if (type == "nickname")
                {
                    IxsaRa.Singleton<TW_HallMod>.Inst.UserInfoLoaded = false;
                }
                return;
            }

            UIHallUtils.ShowToast(reason);
            callback?.Invoke();
            this.UpdatePageText();

            // The flag is cleared on failure too, after the rollback and redraw.
            if (type == "nickname")
            {
                IxsaRa.Singleton<TW_HallMod>.Inst.UserInfoLoaded = false;
            }

        });
    }

    #endregion

    #region 计算出是那一年

    /// <summary>
    /// 生日年龄
    /// </summary>
    /// <param name="birthDate"></param>
    /// <returns></returns>
    public static int CalculateAge(DateTime birthDate)
    {
        // Uses the year difference only, ignoring month and day: a birth year 24 years before the
        // current one yields 24 whether or not the birthday has passed.
        return DateTime.Today.Year - birthDate.Year;
    }

    #endregion
}
