/*
 * Loads task.csv into TaskInfo rows, indexing each by id and again by TaskType into per-type
 * dictionaries of id to task; the same TaskInfo object sits in both indexes. Lookups return null
 * for an unknown id or a type with no tasks.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 任务必须完成
    /// 事件
    /// </summary>
    public class TaskInfo
    {
        public int Id;
        public string Name;
        public string Desc;
        public int CompleteTimes;
        /// <summary>
        /// 任务的类型
        /// </summary>
        public TaskType TaskType;
        public Dictionary<int, int> Reward; //itemId : amount
        public string ContentType;
        public bool KeepTrack;
        public string EventParams;
    }

    public class TaskManager
    {
        public static TaskManager Instance = new TaskManager();

        /// <summary>
        /// Public and never cleared by Init, so a second Init throws on the first repeated id.
        /// </summary>
        public Dictionary<int, TaskInfo> myTaskInfoDict = new Dictionary<int, TaskInfo>();
        public Dictionary<TaskType, Dictionary<int, TaskInfo>> myTaskInfoInTypeDict = new Dictionary<TaskType, Dictionary<int, TaskInfo>>();

        const string CsvFile = "Config/task.csv";

        public void Init()
        {
            foreach (var info in CsvUtils.Dict2ObjList<TaskInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                // Task ids must be unique; a duplicate throws here before the type index is
                // touched.
                myTaskInfoDict.Add(info.Id, info);

                Dictionary<int, TaskInfo> infos;
                // A type gets its dictionary when its first task is read.
                if (!myTaskInfoInTypeDict.TryGetValue(info.TaskType, out infos))
                {
                    infos = new Dictionary<int, TaskInfo>();
                    myTaskInfoInTypeDict.Add(info.TaskType, infos);
                }
                infos.Add(info.Id, info);
            }
        }
        /// <summary>
        /// 某个类型的任务
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Dictionary<int, TaskInfo> GetTaskDictForType(TaskType type)
        {
            Dictionary<int, TaskInfo> taskDict;
            myTaskInfoInTypeDict.TryGetValue(type, out taskDict);
            // Returns the stored dictionary itself, so callers see and can change the live index.
            return taskDict;
        }

        public TaskInfo GetTaskInfo(int id)
        {
            TaskInfo info;
            myTaskInfoDict.TryGetValue(id, out info);
            return info;
        }
    }
}
