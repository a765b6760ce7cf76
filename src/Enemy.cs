/*
 * Concrete enemy unit; all setup and behaviour come from UnitBase.
 */
using UnityEngine;

public class Enemy :UnitBase
{
    public Enemy(int id, Vector3 pos):base(id, pos)
    {
    }

}
