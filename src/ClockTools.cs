using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named timers run by the frame loop. Add(name, callback, time, repeatTime, delay, count, arg)
/// calls callback(arg) first after delay + time seconds, then every repeatTime seconds (when above
/// 0) until it has been called count times (count 0 or less: no limit). Adding a name that is
/// already running replaces that timer; Remove cancels it.
/// </summary>
public class ClockTools : MonoBehaviour
{
    class Clock
    {
        public OptionalSingleParams Callback;
        public float Left;
        public float RepeatTime;
        public int Count;
        public object Arg;
    }

    private static ClockTools m_Instance;
    private Dictionary<string, Clock> m_Clocks = new Dictionary<string, Clock>();

    static ClockTools Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new GameObject("ClockTools").AddComponent<ClockTools>();
            return m_Instance;
        }
    }

    public static void Add(string name, OptionalSingleParams callback, float time, float repeatTime, float delay, int count, object arg)
    {
        Instance.m_Clocks[name] = new Clock { Callback = callback, Left = delay + time, RepeatTime = repeatTime, Count = count, Arg = arg };
    }

    public static void Remove(string name)
    {
        if (m_Instance != null)
            m_Instance.m_Clocks.Remove(name);
    }

    public static bool Contains(string name)
    {
        return m_Instance != null && m_Instance.m_Clocks.ContainsKey(name);
    }

    void Update()
    {
        foreach (KeyValuePair<string, Clock> pair in new List<KeyValuePair<string, Clock>>(m_Clocks))
        {
            Clock clock = pair.Value;
            clock.Left -= Time.deltaTime;
            if (clock.Left > 1e-4f)
                continue;
            bool last = clock.Count == 1 || clock.RepeatTime <= 0;
            if (last)
            {
                // Removed before the call, so the callback may add the same name again.
                if (m_Clocks.ContainsKey(pair.Key) && m_Clocks[pair.Key] == clock)
                    m_Clocks.Remove(pair.Key);
            }
            else
            {
                clock.Left += clock.RepeatTime;
                if (clock.Count > 0)
                    clock.Count--;
            }
            clock.Callback(clock.Arg);
        }
    }
}
