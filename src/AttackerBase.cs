/*
 * Hit logic shared by attackers. Each Execute asks the feeler for targets in range and stops when
 * none are found; otherwise it hands a fresh Damage to the first target. The Damage uses the
 * owning tower's Atk and carries clones of BuffList, so each hit applies its own buff instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackerBase
{
    protected FeelerBase feeler;
    protected IAttacker master;
    protected List<UnitBase> targetList;
    public AttackerBase(IAttacker master, FeelerBase feeler)
    {
        this.master = master;
        this.feeler = feeler;
    }
    public List<BuffBase> BuffList { get; set; }
    public void Execute()
    {
        targetList = feeler.Execute();
        if (targetList.Count <= 0) { return; }
        OnExecute();
    }
    protected virtual void OnExecute()
    {
        var attackData = CreateDamage();
        targetList[0].OnAttack(attackData);
    }
    protected Damage CreateDamage()
    {
        // A positive damage value notifies the attacker; for a bullet this destroys it.
        var attackData = new Damage(master.GetTower().Atk);
        if(attackData.DamageValue>0)
        {
            master.OnAttack();
        }
        if (BuffList == null || BuffList.Count == 0) { return attackData; }
        var newBuffList = new List<BuffBase>();
        // Clones are needed because each applied buff keeps its own master and timers.
        BuffList.ForEach(b =>
        {
            newBuffList.Add(b.Clone() as BuffBase);
        });
        attackData.BuffList = newBuffList;
        return attackData;
    }
}
