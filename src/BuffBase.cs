/*
 * Timed effect on a unit. AddBuff registers it on the unit, or, if the unit already has a buff of
 * the same type, only refreshes that buff's remaining time. Execute, called each tick, counts
 * Duration down, removes the buff at zero and fires OnExecute every MaxCD seconds before that.
 * Clone lets attackers hand out independent copies.
 */
using UnityEngine;

[SerializeField]
public class BuffBase : System.ICloneable
{
    protected UnitBase master;
    public BuffBase(float power)
    {
        Power = power;
        CD = 1;
        MaxCD = 1;
        DurationMax = 3f;
    }
    public float DurationMax { get; set; }
    public float Duration { get; set; }
    public float MaxCD { get; set; }
    public float CD { get; set; }
    public float Power { get; set; }
    public BuffType type { get; set; }
    public virtual void AddBuff(UnitBase master)
    {
        this.master = master;
        Duration = DurationMax;
        BuffBase oldBuff = master.GetBuff(type);//相同Buff效果,可以替换、叠加或者忽略
        if (oldBuff != null)
        {
            OnAddBuffRepeat(oldBuff);
            return;
        }
        master.AddBuff(this);
        OnAddBuff();
    }
    protected virtual void OnAddBuffRepeat(BuffBase oldBuff)
    {
        // By default the existing buff's timer resets to the new full duration, and this instance
        // is never registered.
        oldBuff.Duration = Duration;
    }

    protected virtual void OnAddBuff()
    {
    }
    protected virtual void OnRemoveBuff()
    { }

    public virtual void RemoveBuff()
    {
        OnRemoveBuff();
        master.RemoveBuff(this);
    }

    public virtual void Execute()
    {
        Duration -= BattleFunction.DeltaTime;
        if (Duration <= 0)
        {
            RemoveBuff();
            return;
        }
        // With the default MaxCD 1 and DurationMax 3, OnExecute fires at about 1s and 2s; at 3s
        // the duration check removes the buff first.
        CD -= BattleFunction.DeltaTime;
        if (CD <= 0)
        {
            CD = MaxCD;
            OnExecute();
        }
    }
    protected virtual void OnExecute()
    { }

    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
