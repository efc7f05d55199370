// Stand-in for the game's server: task progress. Each tracked task (TaskInfo.KeepTrack) counts the events
// that its ContentType names; the handlers report those events here, and the client gets PLAYER_TASK_UPDATE.
// Left out: the original's event system and task params (EventParams); daily or limited tasks.
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public static class Tasks
    {
        /// <summary>ContentType 之事发生 times 次</summary>
        public static void Progress(Account account, string contentType, int times)
        {
            Update(account, contentType, task => task.CompletedTimes + times);
        }

        /// <summary>ContentType 之量达到 value（如等级）</summary>
        public static void Reach(Account account, string contentType, int value)
        {
            Update(account, contentType, task => System.Math.Max(task.CompletedTimes, value));
        }

        static void Update(Account account, string contentType, System.Func<TaskData, int> completedTimes)
        {
            Player player = account.Player;
            PlayerTaskUpdateMsg msg = new PlayerTaskUpdateMsg();
            foreach (TaskInfo info in TaskManager.Instance.myTaskInfoDict.Values)
            {
                if (!info.KeepTrack || info.ContentType != contentType)
                {
                    continue;
                }
                TaskData task = player.Tasks.Find(t => t.TaskClassId == info.Id);
                if (task == null)
                {
                    task = new TaskData();
                    task.PlayerId = player.Id;
                    task.TaskClassId = info.Id;
                    task.TaskState = TaskState.Processing;
                    player.AddTask(task);
                }
                task.CompletedTimes = completedTimes(task);
                msg.TaskList.Add(task);
            }
            if (msg.TaskList.Count > 0 && account.Connection != null)
            {
                account.Connection.Push(MsgType.PLAYER_TASK_UPDATE, msg);
            }
        }
    }
}
