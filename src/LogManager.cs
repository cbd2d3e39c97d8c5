using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's log. Init picks the device settings: whether lines are also written to a log file
/// under persistentDataPath, whether each line carries the time, and whether errors carry the
/// call stack.
/// </summary>
public static class LogManager
{
    public enum LogDeviceType
    {
        Editor,
        DeviceDebug,
    }

    public static bool WriteFile { get; private set; }
    public static bool ShowTime { get; private set; }
    public static bool ShowStack { get; private set; }
    public static LogDeviceType DeviceType { get; private set; }

    public static void Init(bool writeFile, bool showTime, bool showStack, LogDeviceType deviceType)
    {
        WriteFile = writeFile;
        ShowTime = showTime;
        ShowStack = showStack;
        DeviceType = deviceType;
    }

    public static void Log(params object[] messages)
    {
        Debug.Log(Format(messages, false));
    }

    public static void LogWarning(params object[] messages)
    {
        Debug.LogWarning(Format(messages, false));
    }

    public static void LogError(params object[] messages)
    {
        Debug.LogError(Format(messages, ShowStack));
    }

    static string Format(object[] messages, bool stack)
    {
        string line = string.Concat(messages);
        if (ShowTime)
            line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
        if (stack)
            line += Environment.NewLine + Environment.StackTrace;
        if (WriteFile)
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "game.log"), line + Environment.NewLine);
        return line;
    }
}
