/*
 * Runs a cooldown that reveals the model's "base" child once 0.3 seconds or less remain. At zero
 * it resets the cooldown, fires one bullet from 50 units below the model and hides the child until
 * the next cycle.
 */
using UnityEngine;

//掉落的石头
public class DropSpineTower : TowerBase
{
    public DropSpineTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, -50f, 0f);
    }
    public override void Execute()
    {
        base.Execute();
        if(CD<=0.3f)
        {
            ShowBody();
        }
        if (CD <= 0)
        {           
            CD = MaxCD;
            Attack();
            Hide();
            return;
        }
        CD -= BattleFunction.DeltaTime;
    }
    private  void ShowBody()
    {
        // Model can be null here; the reveal is skipped in that case.
        if (Model == null)
            return;        
        Model.transform.Find("base").gameObject.SetActive(true);
    }
    private void Attack()
    {

        var pos = Model.transform.localPosition + SpawnPoint;
        BulletManager.Instance.CreateBullet(this, pos, BulletID);
    }
    private void Hide()
    {
        Model.transform.Find("base").gameObject.SetActive(false);
    }

    protected override void OnInitFinish()
    {
        base.OnInitFinish();
        // Hides the child as soon as the model is ready, so it stays invisible until the cooldown
        // nears zero.
        Hide();
    }


}
