public enum MoveType
{
    wolk = 1,
    fly = 2,
    /// <summary>
    /// As a target move type: any.
    /// </summary>
    Max,
}
