/*
 * Base for towers that strike on a timer through an attacker object. Execute counts CD down each
 * frame; when CD is at or below zero it resets CD to MaxCD and runs the attack. Subclasses replace
 * the attacker and its buffs in their constructors.
 */
using UnityEngine;

public class LurkerTower : TowerBase, IAttacker
{
    protected AttackerBase attack;
    public LurkerTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, 50f, 0);
        attack = new OneToMoreAtk(this, new FeelerRectAll(this, 0));
    }

    public override void Execute()
    {
        base.Execute();
        if (CD <= 0)
        {
            CD = MaxCD;
            Attack();
            return;
        }
        CD -= BattleFunction.DeltaTime;
    }

    public TowerBase GetTower()
    {
        return this;
    }

    public virtual void OnAttack()
    {

    }

    private void Attack()
    {
        attack.Execute();
    }
}
