/*
 * Knockback: replaces the unit's AI with repel AI for 0.1s, then restores the earlier AI and
 * grants repel resistance.
 */
using UnityEngine;

public class RepelDebuff : BuffBase
{
    UnitAIBase oldAI;
    public RepelDebuff(float power = 30f) : base(power)
    {
        DurationMax = 0.1f;
        type = BuffType.Repel;
    }
    public override void AddBuff(UnitBase master)
    {
        // An active resistance or attacking AI blocks the repel entirely.
        if (master.HasBuff(BuffType.RebelResist)) { return; }
        if (master.AI is UnitAIAttack) { return; }   
        base.AddBuff(master);
        oldAI = master.AI;
        master.AI = new UnitAIRepel(master, this);
    }

    public override void RemoveBuff()
    {
        // Grants two seconds of resistance, during which further repels are refused.
        new RepelResistBuff(30f).AddBuff(master);//giveBuff
        base.RemoveBuff();
        master.AI = oldAI;
    }
}
