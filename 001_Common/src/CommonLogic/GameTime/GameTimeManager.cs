/*
 * Maps real time onto a 24-hour game clock in which one game day lasts 60 seconds.
 */
namespace Common
{
    public class GameTimeManager
    {
        /// <summary>
        /// 游戏内1天时间长度 毫秒
        /// </summary>
        public const long DAY_TIME = 60000;
        
        /// <summary>
        /// 游戏内1天时间长度 秒
        /// </summary>
        public const float DAY_TIME_SEC = 60;
        
        /// <summary>
        /// 游戏内每天时间最大值
        /// </summary>
        public const float DAY_TIME_MAX = 24;
        
        public static GameTimeManager Instance = new GameTimeManager();

        /// <summary>
        /// 获取当前时间点 时间制 0-23.xxx
        /// </summary>
        public float GetDayTime()
        {
            var time = TimeManager.Instance.GetTime();
            return TimeToGameTime(time);
        }

        public float GameTimeToTime(float gameTimeDuration)
        {
            // Converts game hours to real seconds. Example: 12 game hours become 12 * 60 / 24 = 30
            // seconds.
            return gameTimeDuration * DAY_TIME_SEC / DAY_TIME_MAX;
        }

        public float TimeToGameTime(long time)
        {
            // Takes the remainder within one day and scales it to 24 hours. Example: 90000 ms
            // leaves 30000, and 30000 * 24 / 60000 = 12.0.
            return time % DAY_TIME * DAY_TIME_MAX / DAY_TIME;
        }
    }
}
