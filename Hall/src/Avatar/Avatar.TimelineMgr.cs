namespace Avatar
{
    using Common.Config;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Playables;
    using UnityEngine.Timeline;
    using UnityEngine.UI;
    public partial class TimelineMgr
    {                    
    }
}
