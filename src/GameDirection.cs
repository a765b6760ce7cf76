/// <summary>
/// Two directions, left as 0 and right as 1.
/// </summary>
public enum GameDirection
{
    left,
    right,
}
