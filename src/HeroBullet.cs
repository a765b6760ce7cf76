/*
 * Bullet that turns its model on every move to face Dir; Atan returns -90..90 degrees, so 180 is
 * added when Dir points left.
 */
using UnityEngine;

public class HeroBullet : BulletBase
{
    public HeroBullet(int id, Vector3 pos, TowerBase master) : base(id, pos, master)
    {}
    protected override void Move()
    {
        base.Move();
        float angle = Mathf.Atan(Dir.y / Dir.x)*180/Mathf.PI;
        Model.transform.localRotation = Dir.x >= 0 ? Quaternion.Euler(0, 0, angle) : Quaternion.Euler(0, 0, angle + 180);
    }
}
