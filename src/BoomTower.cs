/*
 * Hands each frame to a OneToMoreAtk that uses a 75-unit FeelerRectAll, and does not call the base
 * update. OnAttack has TowerManager destroy this tower. Destruction plays an effect on the model
 * and then removes the model after 0.15 seconds.
 */
using UnityEngine;

public class BoomTower : TowerBase, IAttacker
{
    protected AttackerBase attack;
    private int LayerCheck;
    public BoomTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, -50f, 0f);
        attack = new OneToMoreAtk(this, new FeelerRectAll(this,75f));
        
    }
    public override void Execute()
    {
        attack.Execute();
    }
    public TowerBase GetTower()
    {
        return this;
    }
    public void OnAttack()
    {
        TowerManager.Instance.DestroyTower(this);
    }

    protected override void OnDestroy()
    {
        CommonFunction.SetEffect(Model,"baozha_effectpkg");
        Object.Destroy(Model, 0.15f);
    }
}
