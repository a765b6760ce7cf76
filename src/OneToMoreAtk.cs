/*
 * Attacker that hits every target the feeler found, creating a separate Damage with fresh buff
 * clones for each.
 */
using UnityEngine;

public class OneToMoreAtk : AttackerBase
{
    //感应器类型
    public OneToMoreAtk(IAttacker attacker, FeelerBase feeler) : base(attacker,feeler)
    {}
    protected override void OnExecute()
    {
        targetList.ForEach(t =>
        {
            var attackData = CreateDamage();
            t.OnAttack(attackData);
        });
    }
}
