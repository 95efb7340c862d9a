/*
 * Gives the current UTC time as whole milliseconds since the Unix epoch, with the fraction
 * truncated.
 */
using System;

namespace ru.cyvomex.tanks.utils
{
  public static class CurrentMillis
  {
    public static readonly DateTime Jan1St1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long Millis
    {
      get
      {
        return (long) (DateTime.UtcNow - Jan1St1970).TotalMilliseconds;
      }
    }
  }
}
