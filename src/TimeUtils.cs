using System;
using ru.cyvomex.tanks.utils;

/// <summary>
/// Wall-clock time in epoch milliseconds (UTC), as CurrentMillis gives it.
/// </summary>
public static class TimeUtils
{
    public static DateTime Jan1St1970
    {
        get { return CurrentMillis.Jan1St1970; }
    }

    public static long Now
    {
        get { return CurrentMillis.Millis; }
    }
}
