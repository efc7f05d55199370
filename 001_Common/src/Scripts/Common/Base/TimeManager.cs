/*
 * Keeps a game clock in milliseconds counted from DateTime's tick origin (TickToTime divides
 * 100-ns ticks by 10000), shifted onto server time by an offset that HandleServerTime sets.
 * HandleServerTime is expected to run before GetTime, which otherwise logs an error and returns
 * the clock with its offset still at zero. GetTime never returns less than its previous result.
 * Server-local and client-local variants add fixed millisecond offsets, and Init replaces the
 * server one with a configured value.
 */
using System;

namespace Common
{
public class TimeManager
{
	private const string TimeOffsetConfig = "Config/local_time_offset.csv";

	public static TimeManager Instance = new TimeManager();

	public bool TimeSynced = false;

	private long TimeOffset = 0;

	private long PreTime = 0;

	/// <summary>
	/// Both start as this machine's UTC offset in milliseconds, e.g. 28800000 for UTC+8; Init
	/// overwrites only the server one.
	/// </summary>
	public static long ServerLocalTimeOffset = TickToTime(DateTime.Now.Ticks - DateTime.UtcNow.Ticks);
	private static long ClientLocalTimeOffset = TickToTime(DateTime.Now.Ticks - DateTime.UtcNow.Ticks);

	public void Init()
	{
		// Takes the local_time_offset column of the first CSV row, cast to int, in the same
		// milliseconds that the server-local methods add.
		ServerLocalTimeOffset = (int)CsvUtils.OpenCSVList(TimeOffsetConfig)[0]["local_time_offset"];
		InitImpl();
	}

	public long GetTime()
	{
		return GetTimeImpl();
	}

	public long GetTimeLater(float seconds)
	{
		// Seconds may be negative or fractional, so 1.5 adds 1500 ms; the sum goes through double
		// and is truncated toward zero.
		return (long)((GetTime() / 1000.0 + seconds) * 1000.0);
	}

	public long GetServerLocalTime()
	{
		return GetTime() + ServerLocalTimeOffset;
	}

	public DateTime GetDateTime()
	{
		return ToDateTime(GetTime());
	}

	public DateTime GetServerLocalDateTime()
	{
		return new DateTime(TimeToTick(GetServerLocalTime()), DateTimeKind.Local);
	}

	public long ToServerLocalTime(long time)
	{
		return time + ServerLocalTimeOffset;
	}

	public static DateTime ToServerLocalDateTime(long time)
	{
		return new DateTime(TimeToTick(time + ServerLocalTimeOffset), DateTimeKind.Local);
	}

	public static DateTime ToServerLocalDateTime(DateTime utcTime)
	{
		// Adds the offset to the given DateTime without changing its Kind.
		return utcTime.AddMilliseconds(ServerLocalTimeOffset);
	}

	public static DateTime ToDateTime(long time)
	{
		return new DateTime(TimeToTick(time), DateTimeKind.Utc);
	}

	public float CalcTimeElapsed(long startTime)
	{
		// Clamped at zero, unlike the static overload below, which can return a negative span.
		return Math.Max(0f, (GetTime() - startTime) / 1000f);
	}

	public float CalTimeRemain(long startTime)
	{
		// Seconds until the given time, or 0 once it has passed.
		return Math.Max(0f, (startTime - GetTime()) / 1000f);
	}

	public static float CalcTimeElapsed(long startTime, long endTime)
	{
		return (endTime - startTime) / 1000f;
	}

	public static long TimeToTick(long time)
	{
		return time * 10000;
	}

	public static long TickToTime(long time)
	{
		return time / 10000;
	}

	public static int CalcDays(DateTime t1, DateTime t2)
	{
		// Drops the time of day before subtracting, so 23:00 on one day to 01:00 on the next
		// counts as 1; a later t1 gives a negative count.
		var t11 = new DateTime(t1.Year, t1.Month, t1.Day);
		var t22 = new DateTime(t2.Year, t2.Month, t2.Day);
		return (int)t22.Subtract(t11).TotalDays;
	}

	public static int CalcDaysUtc(DateTime t1, DateTime t2)
	{
		// Shifts both to server local time first, so the day boundary falls at the server's
		// midnight.
		return CalcDays(ToServerLocalDateTime(t1), ToServerLocalDateTime(t2));
	}

	public static long AddSeconds(long time, float seconds)
	{
		return (long)((time / 1000.0 + seconds) * 1000.0);
	}

	void InitImpl()
	{
	}

	public long GetClientRealtime()
	{
		// Raw UTC clock, without the server offset or the never-decreasing guard.
		return TickToTime(DateTime.UtcNow.Ticks);
	}

	public DateTime GetClientLocalDateTime()
	{
		return new DateTime(TimeToTick(GetClientLocalTime()), DateTimeKind.Local);
	}

	public long GetClientLocalTime()
	{
		return GetTime() + ClientLocalTimeOffset;
	}

	public long ToClientLocalTime(long time)
	{
		return time + ClientLocalTimeOffset;
	}

	public static DateTime ToClientLocalDateTime(long time)
	{
		return new DateTime(TimeToTick(time + ClientLocalTimeOffset), DateTimeKind.Local);
	}

	public static DateTime ToClientLocalDateTime(DateTime utcTime)
	{
		return utcTime.AddMilliseconds(ClientLocalTimeOffset);
	}

	private long GetTimeImpl()
	{
		// 同步前不能取时间
		if (!TimeSynced)
		{
			LogUtils.Error("Time not synced while GetTimeImpl");
		}

		// When the offset is lowered, this raw value can fall behind the last result; the clamp
		// below holds the clock still until real time catches up.
		var t = TickToTime(DateTime.UtcNow.Ticks) + TimeOffset;
		// 保证时间总是递增的
		if (t < PreTime)
		{
			t = PreTime;
		}
		PreTime = t;
		return t;
	}

	public void HandleServerTime(long time, bool forceReset = false)
	{
		// 首次同步，或者强制同步
		var first = !TimeSynced;
		TimeSynced = true;

		// off is how far the server is ahead of this machine, in ms.
		var off = time - TickToTime(DateTime.UtcNow.Ticks);
		// A first or forced sync takes the offset at once and zeroes PreTime, so a backward jump
		// is not held back by the old value.
		if (first || forceReset)
		{
			// 直接使用新时间
			TimeOffset = off;

			// 清除
			PreTime = 0;
		}
		else
		{
			// 平滑同步服务端时间，避免时间跳变
			var d = off - TimeOffset;
			// Later syncs move 10% of the gap, capped at 50 ms per call: a 200 ms gap moves 20 ms,
			// a 2000 ms gap only 50.
			TimeOffset += Math.Max(-50, Math.Min((long)(d * 0.1), 50));
		}
	}

}
}
