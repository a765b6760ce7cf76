/// <summary>
/// TimerManager calls it on each firing, passing the timer that fired.
/// </summary>
public delegate void TimerTickCallback(Timer timer);
