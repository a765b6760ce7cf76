/*
 * Lurker tower whose area attack applies a fire debuff built from the tower's Atk value at the
 * moment of construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class LurkerFireTower : LurkerTower
{
    public LurkerFireTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, 50f, 0);
        attack = new OneToMoreAtk(this, new FeelerRectAll(this, 0));
        attack.BuffList = new List<BuffBase>() { new FireDebuff(Atk) };
    }
}
