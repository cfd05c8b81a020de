/*
 * Keeps a running total of elapsed time for each TimerSection through one lazily created shared
 * instance. Start stops every running timer, adding its Total to that section's total. It then
 * starts a fresh UnityTimer for the chosen section, so at most one section times at once through
 * this class. GetAnalyticsData reports totals keyed by section name, first adding whatever a
 * running timer's Reset returns. ResetAll zeroes totals without stopping timers.
 */
using System.Collections.Generic;
using UnityEngine;

public enum TimerSection
{
    Other = 0,
    Pipes,

    /// <summary>
    /// Count is an ordinary enum value too, so the constructor also creates an entry for it and it
    /// appears in the analytics.
    /// </summary>
    Count
}

public class AppTimer
{
    class AppTimerData
    {
        public float total = 0;
        public UnityTimer timer = null;
    }

    private static AppTimer instance;

    private Dictionary<TimerSection, AppTimerData> timers;

    public AppTimer()
    {
        timers = new Dictionary<TimerSection, AppTimerData>();
        foreach (var sec in (TimerSection[])System.Enum.GetValues(typeof(TimerSection)))
        {
            timers[sec] = new AppTimerData();
        }
    }

    public static AppTimer Instance { 
        get {
            if (instance == null)
            {
                instance = new AppTimer();
            }
            return instance;
        }
    }

    public Dictionary<string, object> GetAnalyticsData()
    {
        var dict = new Dictionary<string, object>();
        foreach (TimerSection key in timers.Keys)
        {
            var data = timers[key];
            data.total += data.timer != null ? data.timer.Reset() : 0;
            dict[key.ToString()] = data.total;
        }
        return dict;
    }

    public void ResetAll()
    {
        foreach (var data in timers.Values)
        {
            data.total = 0;
            if (data.timer != null)
            {
                data.timer.Reset();
            }
        }
    }

    public void StopAll()
    {
        foreach (var data in timers.Values)
        {
            if (data.timer != null)
            {
                data.total += data.timer.Total;
                data.timer = null;
            }
        }
    }

    public void Start(TimerSection sec)
    {
        StopAll();
        timers[sec].timer = UnityTimer.Start();
    }
}
