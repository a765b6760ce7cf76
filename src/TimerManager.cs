using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers on game time (Time.deltaTime, so they wait while timeScale is 0). A repeating timer
/// fires until disposed, a single one fires once. Callbacks may schedule and dispose.
/// </summary>
public class TimerManager
{
    private List<Timer> timers = new List<Timer>();
    private GameObject host;

    public Timer Schedule(float seconds, TimerTickCallback callback, bool repeat = false)
    {
        if (host == null)
        {
            // Made on first use and again after the scene was cleared; timers of a cleared scene
            // are dropped with it.
            if (timers.Count > 0 && !ReferenceEquals(host, null))
            {
                timers.Clear();
            }
            host = new GameObject("TimerManager");
            Object.DontDestroyOnLoad(host);
            host.AddComponent<TimerMono>();
        }
        Timer timer = new Timer();
        timer.interval = seconds;
        timer.onTimerTick = callback;
        timer.repeat = repeat;
        timers.Add(timer);
        return timer;
    }

    public void Dispose(Timer timer)
    {
        if (timer == null)
        {
            return;
        }
        timer.disposed = true;
        timers.Remove(timer);
    }

    /// <summary>
    /// Disposes the timers scheduled with this very delegate instance.
    /// </summary>
    public void Dispose(TimerTickCallback callback)
    {
        foreach (Timer timer in timers.ToArray())
        {
            if (ReferenceEquals(timer.onTimerTick, callback))
            {
                Dispose(timer);
            }
        }
    }

    internal void Tick(float deltaTime)
    {
        foreach (Timer timer in timers.ToArray())
        {
            if (timer.disposed)
            {
                continue;
            }
            timer.elapsed += deltaTime;
            if (timer.elapsed < timer.interval)
            {
                continue;
            }
            timer.elapsed -= timer.interval;
            if (!timer.repeat)
            {
                Dispose(timer);
            }
            if (timer.onTimerTick != null)
            {
                timer.onTimerTick(timer);
            }
        }
    }
}
