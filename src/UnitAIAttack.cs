/*
 * Unit AI state bound to one tower: once that tower is marked destroyed, the unit switches to
 * moving.
 */
using UnityEngine;

public class UnitAIAttack : UnitAIBase
{
    protected TowerBase target;

    public UnitAIAttack(UnitBase unit, TowerBase target):base(unit)
    {
        this.unit = unit;
        this.target = target;
    }

    protected override void SwitchAI()
    {
        if(target.isDestory)
        {
            unit.AI = new UnitAIMove(unit);
        }
    }
}
