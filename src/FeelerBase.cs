/*
 * Target finder. Execute scans every enemy and returns a new list of those in range whose move
 * type matches the master's target type, where MoveType.Max matches all. Subclasses change only
 * the range test in IsPosOk.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class FeelerBase
{
    protected IAttacker master;
    protected float checkSize;//0代表不赋值
    protected List<UnitBase> targetList;
    public FeelerBase(IAttacker master, float checkSize = 0)
    {
        this.master = master;
        this.checkSize = checkSize;
    }
    /// <summary>
    /// 执行返回所有符合条件的对象
    /// </summary>
    /// <returns></returns>
    public List<UnitBase> Execute()
    {
        // Each call builds a new list, so a list returned earlier is left untouched.
        targetList = new List<UnitBase>();
        var units = UnitManager.Instance.EnemyList;
        units.ForEach(e =>
        {
            if (AddTargetOK(e))
            {
                AddTargetList(e);
            }
        });
        return targetList;
    }
    protected void AddTargetList(UnitBase e)
    {
        // Skips duplicates so each enemy appears once.
        if (targetList.Contains(e)) { return; }
        targetList.Add(e);
    }
    protected bool AddTargetOK(UnitBase e)
    {
        bool posOk = IsPosOk(e);
        bool moveTypeOk = master.GetTargetMoveType() == MoveType.Max || master.GetTargetMoveType() == e.MoveType;
        return posOk && moveTypeOk;
    }
    protected virtual bool IsPosOk(UnitBase e)
    {
        var dis = Vector3.Distance(master.GetPos(), e.GetCheckPos());
        // A checkSize of 0 means 1.5 times the enemy's Size; for example, Size 40 gives a 60-unit
        // radius.
        double distanceOk = checkSize == 0 ? e.Size * 1.5 : checkSize;
        return (dis <= distanceOk);
    }
}
