/*
 * Burning buff: while active it deals Power, cast to int, as damage on each CD tick and shows a
 * burn effect on the unit; on removal it finds that effect child by name and destroys it.
 */
using UnityEngine;

public class FireDebuff : BuffBase
{
    string effStr = "ranshao_chixu_effectpkg";
    public FireDebuff(float power = 30f) : base(power)
    {
        type = BuffType.Fire;
        // With the default CD of 1 and a 2.1s duration, it ticks at about 1s and 2s, dealing 60
        // damage at Power 30.
        DurationMax = 2.1f;
    }
    //持续燃烧
    protected override void OnExecute()
    {
        base.OnExecute();
        // The cast truncates, so Power 30.9 deals 30.
        var damage = new Damage((int)Power);
        master.OnAttack(damage);
    }
    protected override void OnAddBuff()
    {
        CommonFunction.SetEffect(master.Model, effStr);
    }
    protected override void OnRemoveBuff()
    {
        var trans = master.Model.transform.Find(effStr);
        if (trans != null)
        {
            Object.Destroy(trans.gameObject);
        }
    }
}
