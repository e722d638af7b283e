/*
 * Shows a list of mini-games fetched for the current room id and starts the game the user picks.
 * OnShow requests the list, and ShowItems reuses existing list items, creating new ones only when
 * there are more games than items. A click routes by game id: game 1 opens a number input panel,
 * and ids 2 to 4 are created straight away with an empty config. Creation goes through TW_RoomMod,
 * and the dialog closes only when the server reports success. The dialog pushes its name onto
 * UINameStack when opened and pops it when cancelled, so the native back button acts only while
 * this dialog is on top.
 */
using GameCode.Scripts.Manager;
using Newtonsoft.Json.Linq;
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxsaRa
{
    public class DlgMiniGame: DlgBase
    {
        /// <summary>
        /// Single shared instance, created when the class is first loaded.
        /// </summary>
        public static DlgMiniGame _ins = new DlgMiniGame();

        private UIScrollView scrollView = null;
        private UIText titleText = null;
        private GameObject itemPrefab = null;

        private UIItem numBlombPanel = null;
        /// <summary>
        /// Set by whichever button was clicked just before OnItemClick; ShowNumBlombPanel reads it
        /// to decide whether to prefill the input.
        /// </summary>
        private bool isLeftBtn;

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab("DlgMiniGame", closeF, trs, "");
            // OnCancelBtnClick pops this name again, and NativeBackBtnEvent compares TopUIName
            // with it.
            UINameStack.Push(mz_Name);
            TopUIName = UINameStack.Peek();
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);

            // The prefab must keep this order in relatedGameObject: 0 is the item template, 1 is
            // the title text, 2 is the scroll view and 3 is the number input panel.
            itemPrefab = m_Dlg.relatedGameObject[0];
            titleText = m_Dlg.relatedGameObject[1].GetComponent<UIText>();
            scrollView = m_Dlg.relatedGameObject[2].GetComponent<UIScrollView>();
            numBlombPanel = m_Dlg.relatedGameObject[3].GetComponent<UIItem>();

            SetEvent(10, -1, OnCancelBtnClick);

            
        }

        public override void OnShow()
        {
            base.OnShow();

            // Hides the input panel on every show so one left open from an earlier visit does not
            // reappear.
            numBlombPanel.gameObject.SetActive(false);

            // The request is asynchronous; a transport failure shows a toast and closes the
            // dialog, and any other response goes to ShowItems.
            TW_RoomMod.Inst.GetMiniGameList(TW_RoomMod.Inst.Cid, (success, jsonNode) =>
            {
                if (!success)
                {
                    UIHallUtils.ShowToast("网络错误");
                    OnCancelBtnClick(0, null);
                    return;
                }
                ShowItems(jsonNode);
            });
        }

        void ShowItems(JSONNode jsonNode)
        {
            Debugger.Log($"获取游戏列表：{jsonNode}");
            // A nonzero error code from the server shows its error_msg as a toast and closes the
            // dialog.
            if (jsonNode["error"] != 0)
            {
                UIHallUtils.ShowToast((string)jsonNode["error_msg"]);
                OnCancelBtnClick(0, null);
                return;
            }

            // A missing data field gives a count of 0, so the list is left empty instead of
            // failing.
            JSONArray jsonArray = jsonNode["data"] == null ? null : jsonNode["data"].AsArray;
            int gameCount = (jsonArray == null) ? 0 : jsonArray.Count;

            //先隐藏所有已有的Item，之后按需复用，不足时再新建
            Transform parent = scrollView.content;
            // The child count is taken before any new items are created; with 2 existing children
            // and 5 games, children 0 and 1 are reused and 3 new items are made, while with 5
            // children and 2 games, 3 children stay hidden.
            int childCount = parent.childCount;
            for (int i = 0; i < childCount; i++)
            {
                var childObj = parent.GetChild(i);
                childObj.gameObject.SetActive(false);
            }

            if (gameCount == 0)
            {
                return;
            }

            for (int i = 0; i < gameCount; i++)
            {
                GameObject item = null;
                if (i < childCount)
                {
                    item = parent.GetChild(i).gameObject;
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(itemPrefab, parent);
                }

                item.SetActive(true);
                SetItemInfo(item, jsonArray[i]);
            }
        }

        private void SetItemInfo(GameObject obj, JSONNode jsonNode)
        {
            int gameId = jsonNode["gameId"];

            UIButton leftBtn = obj.transform.Find("LeftBtn").GetComponent<UIButton>();
            // The left button is shown only for game id 1, the only id whose branch uses
            // isLeftBtn.
            leftBtn.gameObject.SetActive(gameId == 1); //数字炸弹时显示默认按钮
            Text text1 = obj.transform.Find("MainText").GetComponent<UIText>();
            text1.text = jsonNode["gameName"];
            Text text2 = obj.transform.Find("SecondText").GetComponent<UIText>();
            text2.text = jsonNode["desc"];

            HttpLoad.inst.LoadGifForAvatar(jsonNode["pic"], obj.transform.Find("Icon").GetComponent<UIImage>(), null);

            var btn = obj.GetComponent<UIButton>();
            // Items are reused between refreshes, so old listeners are removed first; without this
            // each refresh would add another handler and one click would fire several times.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                isLeftBtn = false;
                OnItemClick(gameId, jsonNode);
            });

            //左边按钮
            leftBtn.onClick.RemoveAllListeners();
            leftBtn.onClick.AddListener(() =>
            {
                isLeftBtn = true;
                OnItemClick(gameId, jsonNode);
            });
        }

        /// <summary>
        /// Ids 2, 3 and 4 create the game with an empty config, and any other id does nothing.
        /// </summary>
        protected virtual void OnItemClick(int gameId, JSONNode gameNode)
        {
            //根据游戏类型不同，点击事件处理不同，比如数字炸弹需要弹出一个输入数字界面
            switch (gameId)
            {
                //数字炸弹
                case 1:
                    ShowNumBlombPanel(gameId, gameNode);
                    break;
                case 2:
                    CreateMiniGame(gameId, "");
                    break;
                case 3:
                    CreateMiniGame(gameId, "");
                    break;
                case 4:
                    CreateMiniGame(gameId, "");
                    break;
                default:
                    break;
            }
        }

        void ShowNumBlombPanel(int gameId, JSONNode gameNode)
        {
            numBlombPanel.gameObject.SetActive(true);

            //使用数字炸弹的配置参数
            UIInputField input = numBlombPanel.relatedGameObject[0].GetComponent<UIInputField>();
            if (isLeftBtn)
            {
                // The left button fills in options.defaultNumber, while the main item button
                // leaves the field empty.
                input.text = gameNode["options"]["defaultNumber"];
            }
            else
            {
                input.text = "";
            }

            // The placeholder shows options.minNumber and options.maxNumber; the entered value is
            // not checked against them here.
            input.placeholder.GetComponent<UIText>().text =
                $"最小{gameNode["options"]["minNumber"]}，最大{gameNode["options"]["maxNumber"]}";

            UIButton btnOk = numBlombPanel.relatedGameObject[1].GetComponent<UIButton>();
            UIButton btnCancel = numBlombPanel.relatedGameObject[2].GetComponent<UIButton>();
            // The panel is reused on every click, so old listeners are removed to keep only the
            // current game's handler.
            btnOk.onClick.RemoveAllListeners();
            btnOk.onClick.AddListener(() =>
            {
                OnCreateNumBlombGame(gameId, input.text);
            });
            btnCancel.onClick.RemoveAllListeners();
            btnCancel.onClick.AddListener(() =>
            {
                numBlombPanel.gameObject.SetActive(false);
            });
        }

        void OnCreateNumBlombGame(int gameId, string numStr)
        {
            int num = 0;
            // Empty input is sent as 0.
            if (!string.IsNullOrEmpty(numStr))
            {
                num = Convert.ToInt32(numStr);
            }

            //创建json对象
            JSONNode jsonNode = new JSONObject();
            // For example, the input "37" produces the config {"number":37}.
            jsonNode["number"] = num;

            CreateMiniGame(gameId, jsonNode.ToString());
        }

        void CreateMiniGame(int gameId, string conf)
        {
            // After a failure or a server error the dialog stays open, so the user can try again;
            // only success closes it.
            TW_RoomMod.Inst.CreateMiniGame(TW_RoomMod.Inst.Cid, gameId, conf, (success, node) =>
            {
                if (!success)
                {
                    UIHallUtils.ShowToast("网络错误");
                    return;
                }
                if(node["error"] != 0)
                {
                    UIHallUtils.ShowToast((string)node["error_msg"]);
                    return;
                }
                //成功时，直接关闭弹窗
                OnCancelBtnClick(0, null);
            });
        }

        virtual protected void OnCancelBtnClick(int a, object b)
        {
            Close();

            // Pops only when this dialog's name is on top so that another dialog's entry is left
            // alone, then points TopUIName at the new top entry if there is one.
            if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }

        public override void NativeBackBtnEvent(object b)
        {
            // The back button is ignored unless this dialog is the topmost named UI.
            if (TopUIName == mz_Name)
            {
                OnCancelBtnClick(0, null);
            }
        }
    }
}
