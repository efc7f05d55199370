/*
 * Shared enums for task kinds, time-limit kinds, task lifecycle states and relative UI positions.
 */
using Newtonsoft.Json;

namespace Common
{
    public enum TaskType
    {
        Achievement,
    }

    public enum TimeLimitType
    {
        Item,
        Show
    }

    public enum TaskState
    {
        /// <summary>
        /// As the first member, Processing is the default (0) of any unset TaskState.
        /// </summary>
        Processing,
        Completed,
        Received,
        Expired,
        Removed
    }

    public enum UIRelPosType
    {
        Left,
        Right,
        Above,
        Below
    }
}
