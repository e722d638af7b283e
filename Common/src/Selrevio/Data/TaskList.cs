using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    /// <summary>
    /// 玩家任务信息数据
    /// </summary>
    [System.Serializable]
    public class TaskList {
    }
}
