/*
 * Lurker tower whose area attack applies an ice debuff, constructed with 30, to the targets it
 * hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceBoxTower : LurkerTower
{
    public IceBoxTower(int id, Vector3 pos) : base(id, pos)
    {
        attack = new OneToMoreAtk(this, new FeelerRectAll(this, 0));
        attack.BuffList = new List<BuffBase>() { new IceDeBuff(30f) };
    }
}
