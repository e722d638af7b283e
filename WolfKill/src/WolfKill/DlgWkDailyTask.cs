/*
 * Shows the daily tasks passed in by the caller and lets the player claim their rewards. Open
 * stores the task list and loads the prefab. OnInit picks the row container and row template from
 * the prefab's related objects. OnShow binds the buttons, subscribes to the reward event and
 * builds one row per task. A claim sends the task id to WKDailyTaskMod, and when the reward event
 * fires every row receives that id and updates its own button; OnHide removes the subscription and
 * empties both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkDailyTask:DlgBase
    {

        #region 变量
        
        //内容容器
        private Transform itemContent;

        //刷新奖励领取情况
        private List<daily_task_item> daily_task_item_all = new List<daily_task_item>();

        //任务条目预制体
        private Transform daily_task_item;

        /// <summary>
        /// This is the list object the caller passed to Open, not a copy, so clearing it in OnHide
        /// also empties the caller's list.
        /// </summary>
        private List<DailyTask_UserTask> taskData;
        #endregion

        #region 构造方法

        public static DlgWkDailyTask _ins = new DlgWkDailyTask();

        public DlgWkDailyTask()
        {
            
        }
        #endregion

        public override void Open(Action closeF, Transform trs, object param)
        {
            // param must be a List<DailyTask_UserTask>, or the cast throws.
            taskData = (List<DailyTask_UserTask>)param;
            LoadPrefab("DlgWkDailyTask", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);
            var gos = m_Dlg.relatedGameObject;
            // Index 0 is the row container and index 1 is the row template, so the prefab's
            // related-object order must match.
            itemContent = gos[0].transform;
            daily_task_item = gos[1].transform;
        }

        public override void OnShow()
        {
            base.OnShow();
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.LINGQU, OnBtnClickLingQu);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.TOGAME, OnBtnClickToGame);
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.CLOSE, OnBtnClick_close);
            // OnShow subscribes on every show, so the matching removal in OnHide is what keeps one
            // handler per display.
            Events.DailyTask.OnDailyTask_GetReward += RefreshRewardStatus;
            RefreshRenwuList();
        }
        
        private void RefreshRenwuList()
        {
            daily_task_item_all.Clear();
            // Each task gets a fresh clone of the template under the container, in the same order
            // as taskData.
            for (int i = 0; i < taskData.Count; i++)
            {
                var item = UnityEngine.Object
                    .Instantiate(daily_task_item, itemContent).GetComponent<daily_task_item>();
                item.SetData(taskData[i]);
                daily_task_item_all.Add(item);
            }
            CommonUIUtils.ForceRebuildLayoutImmediate(itemContent);
        }
        
        /// <summary>
        /// 隐藏界面时
        /// </summary>
        public override void OnHide(int Code)
        {
            Events.DailyTask.OnDailyTask_GetReward  -=RefreshRewardStatus;
            taskData.Clear();
            daily_task_item_all.Clear();
            base.OnHide(Code);
        }
        
        /// <summary>
        /// 领取
        /// </summary>
        private void OnBtnClickLingQu(int i, object o)
        {
            // The button value carries the task id, and Convert.ToInt32 turns a null value into 0.
            int id = Convert.ToInt32(o);
            IxsaRa.Singleton<WKDailyTaskMod>.Inst.RequestGetReward(id);
        }
        
        private void RefreshRewardStatus(int id)
        {
            // Every row receives the same id and decides for itself whether it matches.
            for (int i = 0; i < daily_task_item_all.Count; i++)
            {
                daily_task_item_all[i].ResetRewardBtn(id);
            }
        }


        private void OnBtnClick_close(int i, object o)
        {
            Close();
        }
      
        /// <summary>
        /// 跳到小游戏
        /// </summary>
        private void OnBtnClickToGame(int i, object o)
        {
            Close();
        }
        
        /// <summary>
        /// 销毁
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
          
        }
        
        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
        
        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
        
        
        
    }
}
