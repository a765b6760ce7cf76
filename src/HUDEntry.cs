/// <summary>
/// One floating label of HUDText.
/// </summary>
public class HUDEntry
{
    public UILabel label;
    public float time;
    public float stay;
    public float offset;
    public float offsetx;
    public bool Crit;

    /// <summary>
    /// The label starts to rise and fade after its stay.
    /// </summary>
    public float movementStart { get { return time + stay; } }
}
