/*
 * Marker buff with no effect of its own; while it is present for two seconds, RepelDebuff refuses
 * to apply.
 */
using UnityEngine;

public class RepelResistBuff : BuffBase
{
    //弹开抗性
    public RepelResistBuff(float power = 30f) : base(power)
    {
        DurationMax = 2f;
        type = BuffType.RebelResist;
    }
    public override void RemoveBuff()
    {
        base.RemoveBuff();
    }
}
