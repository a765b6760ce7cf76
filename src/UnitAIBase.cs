/*
 * Common base for unit AI states, holding the unit they control.
 */
using UnityEngine;

public abstract class UnitAIBase : AIBase
{
    //单元ai
    protected UnitBase unit;

    public UnitAIBase(UnitBase unit)
    {
        this.unit = unit;
    }
}
