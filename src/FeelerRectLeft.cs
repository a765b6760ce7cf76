/*
 * Accepts enemies whose x exceeds the master's x minus testSize, with no bound to the right,
 * inside the vertical band; for example, with master x 100 and Size 40, x 70 and 500 pass and x 50
 * fails.
 */
using UnityEngine;

public class FeelerRectLeft : FeelerBase
{
    public FeelerRectLeft(IAttacker master, float checkSize = 0) : base(master, checkSize)
    { }
    protected override bool IsPosOk(UnitBase e)
    {
        var modelPos = e.Model.transform.localPosition;
        var masterPos = master.GetPos();
        float x = masterPos.x - modelPos.x;
        float y = modelPos.y - masterPos.y;
        float testSize = checkSize == 0 ? e.Size : checkSize;
        return x < testSize && Mathf.Abs(y) <= BattleFunction.VerticalCollisionCheck;
    }
}
