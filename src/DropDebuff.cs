/*
 * Drop effect that switches a unit to falling AI instead of registering itself as a buff.
 */
using UnityEngine;

public class DropDebuff : BuffBase
{
    public DropDebuff(float power = 30f) : base(power)
    {
        DurationMax = 0.5f;
        type = BuffType.Drop;
    }

    public override void AddBuff(UnitBase master)
    {
        //boss免疫下坠
        if (master.isBoos) { return; }

        // Units on layer 0, and units already running jump or drop AI, are left alone, so a fall
        // is never restarted partway.
        if (master.Layer == 0) { return; }
        if (master.AI.GetType() == typeof(UnitAIJump)) { return; }
        if (master.AI.GetType() == typeof(UnitAIDrop)) { return; }
        master.AI = new UnitAIDrop(master);
    }

    public override void RemoveBuff()
    {
        base.RemoveBuff();
    }
}
