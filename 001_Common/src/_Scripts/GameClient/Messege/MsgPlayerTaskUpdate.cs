/*
 * Merges a task delta into the main player's task list: drops tasks whose ids are in the removal
 * list, then upserts each incoming task by id, then fires the task update event once. With no main
 * player the message is logged and dropped.
 */
using System;
using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 玩家任务更新 </备注>
/// </summary>
public class MsgPlayerTaskUpdate
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_TASK_UPDATE</代码> 
    /// <代码>data is PlayerTaskUpdateMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        Player player = MeManager.MainPlayer;
        if (player == null)
        {
            LogUtils.Error("MsgPlayerTaskUpdate while MainPlayer is null");
            return;
        }
        var msg = (PlayerTaskUpdateMsg)data.data;

        // 删除任务
        if (msg.RemoveTaskList.Count > 0)
        {
            // Removal runs before the upserts, so a task id that is both removed and sent in
            // TaskList ends up present.
            player.Tasks.RemoveAll(_task =>
            {
                return msg.RemoveTaskList.Contains(_task.TaskId);
            });
        }
        // 更新任务
        foreach (var task in msg.TaskList)
        {
            var idx = player.Tasks.FindIndex(_task =>
            {
                return _task.TaskId == task.TaskId;
            });
            // A new id is appended at the end; an existing id is replaced in place and keeps its
            // position.
            if (idx < 0)
            {
                player.Tasks.Add(task);
            }
            else
            {
                player.Tasks[idx] = task;
            }
        }
        // Fires even when both lists were empty and nothing changed.
        MyEventManager.FireTaskUpdate();
    }
}
