/// <summary>
/// One scheduled callback of TimerManager, fired every interval seconds of game time.
/// </summary>
public class Timer
{
    public TimerTickCallback onTimerTick;
    public float interval;
    public bool repeat;
    internal float elapsed;
    internal bool disposed;
}
