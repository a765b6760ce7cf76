/// <summary>
/// Cell kind a tower is built on (TowerConfig.Buildtype); Max is none.
/// </summary>
public enum TowerBuildType
{
    Middle,
    Bottom,
    Top,
    MidEdge,
    Max,
}
