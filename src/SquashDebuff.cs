/*
 * Flattens a unit for one second: it sets the unit's speed to 5 and scales the body to 40% height,
 * then restores the saved speed and scale on removal.
 */
using UnityEngine;

public class SquashDebuff : BuffBase
{//变扁
    UnitAIBase oldAI;
    float speed;
    Vector3 oldScale;
    bool isFrist = true;
    public SquashDebuff(float power = 30f) : base(power)
    {
        DurationMax = 1f;
        type = BuffType.Squash;
    }
    public override void AddBuff(UnitBase master)
    {
        // An instance applies at most once, so further AddBuff calls on it do nothing.
        if (isFrist == false) { return; }
        isFrist = false;
        base.AddBuff(master);
        speed = master.Speed;
        master.Speed = 5;
        oldScale = master.GetBody().transform.localScale;
        // Width is kept, height is multiplied by 0.4 and z scale is set to 0.
        master.GetBody().transform.localScale = new Vector3(1f * oldScale.x, 0.4f * oldScale.y, 0);
    }

    public override void RemoveBuff()
    {
        base.RemoveBuff();
        master.Speed = speed;
        master.GetBody().transform.localScale = oldScale;
    }
}
