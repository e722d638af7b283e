/*
 * Keeps a task table keyed by task id and turns the battle record (settlement) message into a task
 * update event. In luxury mode, Init skips the listener and Dispose skips unregistering it, so the
 * two stay paired. Clear empties the table, and SendCSSnapshotData sends an empty snapshot request
 * over the websocket.
 */
using System.Collections.Generic;
using IxsaRa;
using WolfKill;
using Google.Protobuf;

namespace WolfKill
{
    public class WKTask
    {
        public int taskId;
    }

    public class TaskMode : ModuleBase<TaskMode>
    {
        /// <summary>
        /// Filled only by UpdateTask and emptied by RemoveTask or Clear.
        /// </summary>
        Dictionary<int, WKTask> tasks = new Dictionary<int, WKTask>();

        public override void Init()
        {
            base.Init();
            if (WolfKillGame.Instance.IsLuxury) return;
            MsgHandler.RegisterListener(MsgId.ScbattleRecord, OnSCBattleRecord);
        }


        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            MsgHandler.UnRegisterListener(MsgId.ScbattleRecord, OnSCBattleRecord);
            base.Dispose();
        }


        public override void Clear()
        {
            tasks.Clear();
            base.Clear();
        }


        void OnAllTask(object obj)
        {
        }

        public void SendCSSnapshotData()
        {
            CSSnapshotData packet = new CSSnapshotData();
            // Serializes an empty CSSnapshotData and sends it with message number 34.
            Singleton<WebSocketManager>.Inst.Send(34, packet.ToByteArray());
        }

        // 结算包
        void OnSCBattleRecord(object obj)
        {
            // Only SCBattleRecord payloads raise Events.Task.OnUpdate, always with 1. The record's
            // contents are not read.
            if (obj is SCBattleRecord)
            {
                Events.Task.OnUpdate.SafeInvoke(1);
            }
        }


        public WKTask GetTask(int taskId)
        {
            if (tasks.ContainsKey(taskId))
            {
                return tasks[taskId];
            }

            return null;
        }

        void UpdateTask(WKTask task)
        {
            // Overwrites any existing task with the same id.
            tasks[task.taskId] = task;
        }

        void RemoveTask(int taskId)
        {
            // Removing an absent id does nothing.
            if (tasks.ContainsKey(taskId))
            {
                tasks.Remove(taskId);
            }
        }
    }
}
