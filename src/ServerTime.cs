using System;

/// <summary>The game's clock for order numbers and time stamps.</summary>
public static class ServerTime
{
    public static DateTime GetDateTimeNow()
    {
        return DateTime.Now;
    }
}
