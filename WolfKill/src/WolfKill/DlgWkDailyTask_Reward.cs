/*
 * Shows the rewards handed in through Open as rows of icons and counts, and closes when the player
 * confirms. Open keeps the list and loads the prefab. OnInit takes the container and the row
 * template from the prefab's related objects. OnShow binds the confirm button, clones one row per
 * reward and then rebuilds the layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkDailyTask_Reward:DlgBase
    {

        #region 变量
        
        //内容容器
        private Transform itemContent;
        
        //奖励条目预制体
        private Transform daily_task_item;
        

        /// <summary>
        /// Only Open sets this and OnShow reads it, so Open must run first; the cast there throws
        /// if param is not a List&lt;WKCommonRewardData&gt;.
        /// </summary>
        private List<WKCommonRewardData> goodsSets ;
        #endregion

        #region 构造方法

        public static DlgWkDailyTask_Reward _ins = new DlgWkDailyTask_Reward();

        public DlgWkDailyTask_Reward()
        {
            
        }
        #endregion

        public override void Open(Action closeF, Transform trs, object param)
        {
            goodsSets = (List<WKCommonRewardData>) param;
            LoadPrefab("DlgWkDailyTask_Reward", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);
            var gos = m_Dlg.relatedGameObject;
            // Index 0 is the container and index 1 is the row template, so the prefab's
            // related-object order must match.
            itemContent = gos[0].transform;
            daily_task_item = gos[1].transform;
        }

        public override void OnShow()
        {
            base.OnShow();
            SetEvent((int) ControlID.ID_BTN_CLICK, (int) BtnClickID.CLAIMED, OnBtnClickSureBtn);
           
            // Each reward becomes one daily_task_reward_Item clone, in list order, and the count
            // is passed as text, so num 5 is shown through the string "5".
            for (int i = 0; i < goodsSets.Count; i++)
            {
                var item = UnityEngine.Object
                    .Instantiate(daily_task_item, itemContent).GetComponent<daily_task_reward_Item>();
                item.SetData(goodsSets[i].icon,goodsSets[i].num.ToString());
            }
            // The layout is rebuilt once, after all rows are added, so the container's size
            // reflects the new rows.
            CommonUIUtils.ForceRebuildLayoutImmediate(itemContent);
        }
        

        /// <summary>
        /// 隐藏界面时
        /// </summary>
        public override void OnHide(int Code)
        {
            Debugger.Log("隐藏 每日 任务 界面  ==================3333");
            base.OnHide(Code);
        }
        

        /// <summary>
        /// 领取
        /// </summary>
        private void OnBtnClickSureBtn(int i, object o)
        {
            // Confirming only closes the dialog; nothing here sends a claim request.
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
