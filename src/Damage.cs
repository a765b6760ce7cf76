/*
 * Carries one hit's damage amount and an optional buff list, which UnitBase.OnAttack applies to
 * the unit it hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class Damage
{
    public Damage(int damagerValue)
    {
        DamageValue = damagerValue;
    }

    public int DamageValue
    {
        get;
        set;
    }

    public List<BuffBase> BuffList
    {
        get;
        set;
    }
}
