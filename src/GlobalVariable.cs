/// <summary>
/// Game-wide constants: the GameEventMgr event ids.
/// </summary>
public class GlobalVariable
{
    /// <summary>
    /// Loading progress, payload a boxed float from 0 to 1.
    /// </summary>
    public const int Event_LoadingProgressbar = 1;
}
