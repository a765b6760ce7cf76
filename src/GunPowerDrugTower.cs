/*
 * A one-shot tower. On the first Execute with a model, it tweens the model vertically to a layer
 * height while turning it 180 degrees over duraTime seconds. When that same countdown ends, it
 * runs its OneToMoreAtk once and destroys itself. OnAttack does nothing, and destruction hides the
 * body and removes the model after 0.15 seconds.
 */
using UnityEngine;

public class GunPowerDrugTower : TowerBase, IAttacker
{
    protected AttackerBase attack;
    protected bool isFrist = true;
    protected float duraTime = 0.3f;
    private int LayerCheck;

    public GunPowerDrugTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, -50f, 0f);
        attack = new OneToMoreAtk(this, new FeelerRectAll(this, 75f));
        CD = MaxCD;
        
    }
    private void AddTween()
    {
        // If GetLayerCheck returns 300, the model moves to y = 300 - 2 + 42 = 340, with x and z
        // unchanged.
        LayerCheck = BattleUI.Instance.GetLayerCheck(Model.transform.localPosition.y);
        var tp = Model.AddComponent<TweenPosition>();
        var modelPos = Model.transform.localPosition;
        tp.ignoreTimeScale = false;       
        tp.from = modelPos;
        tp.to =new Vector3(modelPos.x, LayerCheck- 2  + 42, modelPos.z) ;
        tp.duration = duraTime;
        tp.ResetToBeginning();
        tp.PlayForward();

        var tr = Model.AddComponent<TweenRotation>();
        tr.ignoreTimeScale = false;
        tr.from = Vector3.zero;          
        tr.to = Vector3.forward*180   ;
        tr.duration = duraTime;
        tr.ResetToBeginning();
        tr.PlayForward();
    }
    public override void Execute()
    {
        base.Execute();
        if (isFrist)
        {
            if(Model!=null)
            {
                isFrist = false;
                AddTween();
            }
           
        }
        // duraTime is both the tween length and the fuse. AddTween reads it when it runs, so a
        // model that appears late gets a shorter tween that still ends at the attack.
        duraTime -= BattleFunction.DeltaTime;
        if (duraTime<=0)
            Attack();
    }
    private void Move()
    {
       
        //@移动
        var modelPos = Model.transform.localPosition;
        var gdpSpeed = 50f;
        Model.transform.localPosition = modelPos + Vector3.down * BattleFunction.DeltaTime * gdpSpeed;
    }
    private void Attack()
    {
        attack.Execute();
        TowerManager.Instance.DestroyTower(this);
    }
    public TowerBase GetTower()
    {
        return this;
    }
    public void OnAttack()
    {
       
    }
    protected override void OnDestroy()
    {
        HideBody();
        Object.Destroy(Model, 0.15f);       
    }  
}
