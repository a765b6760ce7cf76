/*
 * Slow effect: on add it removes Power percent of the unit's current speed and shows an ice
 * effect; on removal it gives back exactly the amount it took.
 */
using UnityEngine;

public class IceDeBuff : BuffBase
{
    float markSpeed;
    string effStr = "bingdong_chixu_effectpkg";
    public IceDeBuff(float power = 30f) : base(power)
    {
        type = BuffType.Ice;
        DurationMax = 1.25f;
    }
    protected override void OnAddBuff()
    {
        // For example, speed 100 and Power 30 take 30 away and later return 30, so other speed
        // changes made in between are kept.
        markSpeed = master.Speed * Power/100;
        master.Speed -= markSpeed;
        CommonFunction.SetEffect(master.Model, effStr);
    }
    protected override void OnRemoveBuff()
    {
        master.Speed += markSpeed;
        var trans = master.Model.transform.Find(effStr);
        if (trans != null)
        {
            Object.Destroy(trans.gameObject);
        }
    }
}
