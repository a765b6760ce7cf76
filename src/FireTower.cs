/*
 * A LurkerTower whose attacker is a OneToMoreAtk with a FeelerRectAll feeler, given a FireDebuff
 * built from Atk as its buff list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireTower : LurkerTower {
    public FireTower(int id, Vector3 pos) : base(id, pos)
	{
        
        SpawnPoint = new Vector3(0, 50F, 0f);
        attack = new OneToMoreAtk(this, new FeelerRectAll(this));
        attack.BuffList = new List<BuffBase>() { new FireDebuff(Atk) };
    }
   
}
