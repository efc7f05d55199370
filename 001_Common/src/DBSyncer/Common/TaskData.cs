/*
 * Holds one task of a player, stored as a row of the PlayerTask table that PlayerId ties to its
 * owner. As a MessagePack object it leaves PlayerId out. Its state and completion count decide
 * reward eligibility, and the task's definition is loaded from TaskManager on first use.
 */
using System.Collections.Generic;
using MessagePack;
using PetaPoco;
using Newtonsoft.Json;

namespace Common {
    [MessagePackObject()]
    [TableName("PlayerTask")]
    public class TaskData : MySerializable, IPoco {
        [IgnoreMember]
        [PetaPoco.Column("PlayerId")]
        public long PlayerId { get; set; }

        [Key(0)]
        [PetaPoco.Column("TaskId")]
        public int TaskId { get; set; }
        [Key(1)]
        [PetaPoco.Column("TaskClassId")]
        public int TaskClassId { get; set; }
        [Key(2)]
        [PetaPoco.Column("CompletedTimes")]
        public int CompletedTimes { get; set; }
        [Key(3)]
        [PetaPoco.Column("TaskState")]
        public TaskState TaskState { get; set; }

        TaskInfo _Info;
        [IgnoreMember]
        [JsonIgnore]
        public TaskInfo Info {
            // Loads the definition on first read and caches it, so a later change to TaskClassId
            // does not refresh Info unless Info is assigned.
            get {
                if (_Info == null) {
                    _Info = TaskManager.Instance.GetTaskInfo(TaskClassId);
                }
                return _Info;
            }
            set {
                _Info = value;
            }
        }

        //其他参数
        [Key(4)]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [PetaPoco.Column("AdditionParams")]
        public Dictionary<string, string> AdditionParams { get; set; }

        //是否达到领取奖励的条件
        public bool CanGetReward() {
            // Received is excluded here but counts in IsComplete, so a task whose reward was taken
            // is complete yet no longer rewardable. A Processing task with CompletedTimes 3
            // against CompleteTimes 3 passes both checks.
            return TaskState == TaskState.Completed || (TaskState == TaskState.Processing && CompletedTimes >= Info.CompleteTimes);
        }

        //是否完成任务
        public bool IsComplete() {
            return TaskState == TaskState.Completed || TaskState == TaskState.Received || (TaskState == TaskState.Processing && CompletedTimes >= Info.CompleteTimes);
        }

        /// <summary>
        /// Returns false with a null param when the dictionary is absent or lacks the key.
        /// </summary>
        public bool TryGetAddtionParam(string key, out string param) {
            param = null;
            if (AdditionParams == null) {
                return false;
            }
            if (AdditionParams.ContainsKey(key)) {
                param = AdditionParams[key];
                return true;
            }
            return false;
        }
        public void SetAdditionParam(string key, string value) {
            // The dictionary stays null until the first parameter is set, and while null it is
            // left out of JSON.
            if (AdditionParams == null) {
                AdditionParams = new Dictionary<string, string>();
            }
            if (AdditionParams.ContainsKey(key)) {
                AdditionParams[key] = value;
                return;
            }
            AdditionParams.Add(key, value);
        }


        public override ushort GetOpCode() {
            return (ushort)NetDefine.TaskData;
        }
    }
}
