/*
 * Homing bullet that locks on to the first enemy present when it is fired and, on each move, steps
 * straight toward that enemy's check position. If the target dies, it aims Dir at the last
 * position it saw and flies straight from then on. With no target at all it falls straight down.
 */
using UnityEngine;

public class TrackBullet : BulletBase
{
    protected UnitBase Target;
    protected Vector3 lastTargetPos = Vector3.zero;
    public TrackBullet(int id, Vector3 pos, TowerBase master) : base(id, pos, master)
    {
        Dir = Vector3.down;
        var enemy = UnitManager.Instance.EnemyList;
        if (enemy.Count > 0)
        {
            Target = enemy[0];
        }
    }
    protected override void Move()
    {
        if (Target == null)
        {
            base.Move();
            return;
        }
        var selfPos = GetPos();
        var targetPos = Target.GetCheckPos();
        if (Target.isDeath)
        {
            // Uses the position recorded on the previous move; the bullet does not move this tick
            // and moves straight through base.Move from the next one.
            Dir = Vector3.Normalize(lastTargetPos - selfPos);
            Target = null;
            return;
        }
        var dis = Vector3.Distance(selfPos, targetPos);
        // Interpolates Speed*DeltaTime along the line; for example, distance 90, speed 400 and
        // step 0.02 give a fraction of 8/90, an 8-unit step.
        var fraction = Speed * BattleFunction.DeltaTime / dis;
        var newPos = (1 - fraction) * selfPos + fraction * targetPos;
        Model.transform.localPosition = newPos;
        lastTargetPos = targetPos;
    }
}
