/*
 * Bullet that flies straight down at its configured speed.
 */
using UnityEngine;

public class SpineBullet : BulletBase
{
    public SpineBullet(int id, Vector3 pos, TowerBase master) : base(id, pos, master)
    {
        Dir = Vector3.down;
    }
}
