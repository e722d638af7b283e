namespace WolfKill
{
    using System;
    using UnityEngine.EventSystems;
    using DG.Tweening;
    using WolfKill.Config;
    using IxsaRa;


    /// <summary>
    /// Serializable so Unity can store it. It pairs a seat with a mark type.
    /// </summary>
    [System.Serializable]
    public class MarkInfo
    {
        /// <summary>
        /// 玩家座位Id
        /// </summary>
        [UnityEngine.SerializeField]
        public int seatId;
        /// <summary>
        /// 标记类型Id
        /// </summary>
        [UnityEngine.SerializeField]
        public int tagId;


    }

    /// <summary>
    /// One drawer entry. endTime is a timestamp in seconds for the countdown, and action runs when
    /// the entry is clicked.
    /// </summary>
    public class DrawerInfo
    {

        /// <summary>
        /// 用户的昵称
        /// </summary>
        public string name;
        /// <summary>
        /// 倒计时需要的结束时间，时间戳，s为单位
        /// </summary>
        public long endTime;
        /// <summary>
        /// 头像url
        /// </summary>
        public string icon;
        /// <summary>
        /// 显示红点
        /// </summary>
        public bool showRedPoint;
        /// <summary>
        /// 用来区分类型的枚举
        /// </summary>
        public EDrawerItemType type;

        /// <summary>
        /// 点击抽屉的事件
        /// </summary>
        public System.Action action;
    }

    /// <summary>
    /// Team-captain task status. activeNum counts toward gameNum. isComplete is set separately
    /// rather than derived from the two counts.
    /// </summary>
    public class BossInfoWK
    {
        /// <summary>
        /// 浮窗上的信息
        /// </summary>
        public string showMessage;
        /// <summary>
        /// 当前有效场次数
        /// </summary>
        public int activeNum;
        /// <summary>
        /// 有效场次要求
        /// </summary>
        public int gameNum;
        /// <summary>
        /// 任务是否完成
        /// </summary>
        public bool isComplete;

        /// <summary>
        /// 是否是临时车队长
        /// </summary>
        public bool isTempCaptain;




    }
}
