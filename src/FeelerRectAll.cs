/*
 * Box feeler: an enemy passes when its horizontal offset is within checkSize (or its Size when
 * checkSize is 0) and its vertical offset is within VerticalCollisionCheck, 80.
 */
using UnityEngine;

public class FeelerRectAll : FeelerBase
{
    public FeelerRectAll(IAttacker master, float checkSize = 0) : base(master, checkSize)
    { }
    protected override bool IsPosOk(UnitBase e)
    {
        var modelPos = e.Model.transform.localPosition;
        var masterPos = master.GetPos();
        float x = masterPos.x - modelPos.x;
        float y = modelPos.y - masterPos.y;
        float testSize = checkSize == 0 ? e.Size : checkSize;
        return Mathf.Abs(x) <= testSize && Mathf.Abs(y) <= BattleFunction.VerticalCollisionCheck;
    }
}
