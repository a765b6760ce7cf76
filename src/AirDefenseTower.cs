/*
 * Counts its cooldown down after the base update. At zero it resets the cooldown to MaxCD and
 * fires one bullet from 20 units above its model.
 */
using UnityEngine;

//风扇
public class AirDefenseTower : TowerBase
{
    public AirDefenseTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, 20f, 0f);
    }
    public override void Execute()
    {
        base.Execute();
        if (CD <= 0)
        {
            CD = MaxCD;
            Attack();
            return;
        }
        CD -= BattleFunction.DeltaTime;
    }
    private void Attack()
    {
        var pos = Model.transform.localPosition + SpawnPoint;
        BulletManager.Instance.CreateBullet(this, pos, BulletID);
    }
}
