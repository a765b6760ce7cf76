using UnityEngine;

/// <summary>
/// Accepts enemies whose x is below the master's x plus testSize, with no bound to the left, inside
/// the vertical band; for example, with master x 100 and Size 40, x 130 and -500 pass and x 150
/// fails.
/// </summary>
public class FeelerRectRight : FeelerBase
{
    public FeelerRectRight(IAttacker master, float checkSize = 0) : base(master, checkSize)
    { }
    protected override bool IsPosOk(UnitBase e)
    {
        var modelPos = e.Model.transform.localPosition;
        var masterPos = master.GetPos();
        float x = masterPos.x - modelPos.x;
        float y = modelPos.y - masterPos.y;
        float testSize = checkSize == 0 ? e.Size : checkSize;
        return x > -testSize && Mathf.Abs(y) <= BattleFunction.VerticalCollisionCheck;
    }
}
