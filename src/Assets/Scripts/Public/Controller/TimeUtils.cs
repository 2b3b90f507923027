/*
 * Converts between integer second counts from START and DateTime values shifted by the local
 * standard UTC offset, and formats durations as strings.
 */
using System;

public class TimeUtils
{
    //服务器时间(秒)与本地时间的时差
    public static int gapTime = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds;

    private static readonly DateTime START = new DateTime(1970, 1, 1);

    public static DateTime GetTime(int time)
    {
        // For example, at UTC+8 gapTime is 28800, so GetTime(0) is 08:00 on the START day;
        // ConvertDateTimeInt undoes this shift. BaseUtcOffset ignores daylight saving.
        return START.AddSeconds(time + gapTime);
    }

    public static int ConvertDateTimeInt(DateTime time)
    {
        return (int)(time - START).TotalSeconds - gapTime;
    }

    public static TimeSpan GetTimeSpan(int seconds)
    {
        return TimeSpan.FromSeconds(seconds);
    }

    //每日5点为游戏日的开始
    public static int GetGameWeekDay(int time)
    {
        // Subtracting five hours makes 04:00 on a Monday count as Sunday (0).
        return (int)GetTime(time - 5 * 3600).DayOfWeek;
    }

    public static string GetToday(int time)
    {
        return GetTime(time).ToString("HH:mm:ss");
    }

    public static string Zeroize(int value)
    {
        return value.ToString("00");
    }

    public static string Time2Str(int seconds)
    {
        seconds = Math.Max(seconds, 0);
        // For example, 125 gives "02:05", while 6000 gives "100:00" because the format pads but
        // does not cap. Negative values become "00:00".
        return Zeroize(seconds / 60) + ":" + Zeroize(seconds % 60);
    }

    public static string Time2String(int seconds)
    {
        seconds = Math.Max(seconds, 0);
        return Zeroize(seconds / 3600) + ":" + Zeroize(seconds % 3600 / 60) + ":" + Zeroize(seconds % 60);
    }
}
