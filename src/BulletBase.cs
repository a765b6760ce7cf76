/*
 * Bullet fired by a tower. The constructor loads its config, spawns the model under the bullet
 * root and attaches a one-target attacker that checks a circle around the bullet. Each Execute
 * moves the bullet, tries a hit, and destroys it once its lifetime runs out or it drops below the
 * die line. Subclasses steer through Dir, GetNewDir or Move, and BulletConfig holds the per-id
 * speed and prefab name.
 */
using UnityEngine;

public class BulletBase : InstantiateObjBase, IAttacker
{
    public TowerBase Master { get; set; }
    //方向
    public Vector3 Dir { get; set; }
    //配置
    public BulletConfig config { get; set; }
    //预制名
    public string ModelName { get { return config.ModelName; } }
    public float Speed { get { return config.Speed; } }
    //自然死亡时间(对于子弹6秒内无撞击自然消亡)
    public float NaturalDeathTime = 6;//Sec
    //攻击类型
    public AttackerBase Attacker { get; set; }
    public BulletBase(int id, Vector3 pos, TowerBase master)
    {
        // Dir starts at zero, which Move treats as standing still, until a subclass sets it.
        Build(master);
        config = BulletManager.Instance.GetBulletConfig(id);
        Instantiate(config.ModelName, pos);
        //与攻击结合(感应器始终是检测半径)
        Attacker = new OneToOneAtk(this,new FeelerCircle(this, 0));
    }
    private void Build(TowerBase master)
    {
        this.Master = master;
        Dir = Vector3.zero;
    }
    protected override Transform GetParent()
    {
        return BattleUI.Instance.GetBulletRoot();
    }
    public virtual void Execute()
    {
        // With no model, the bullet neither moves, hits nor ages.
        if (Model == null) { return; }
        //移动
        Move();
        //攻击
        if (Attacker != null) { Attacker.Execute(); }
        //检测自然死亡(飞出屏幕)
        NaturalDeathCheck();
    }
    protected virtual void Move()
    {
        GetNewDir();
        if (Dir == Vector3.zero) { return; }
        // For example, Dir (0,-1,0), speed 450 and a 0.02s step move the bullet 9 units down.
        var pos = Model.transform.localPosition + Dir * Speed * BattleFunction.DeltaTime;
        Model.transform.localPosition = pos;
    }
    protected virtual void GetNewDir()
    { }
    protected virtual void NaturalDeathCheck()
    {
        // Lifetime counts down in scaled time, so it follows game speed.
        NaturalDeathTime -= BattleFunction.DeltaTime;
        if (NaturalDeathTime <= 0) { BulletManager.Instance.DestroyBullet(this); }
        if (Model.transform.localPosition.y <= BattleUI.Instance.GetBulletDieLine()) { BulletManager.Instance.DestroyBullet(this); }
    }
    //触碰到物体
    public virtual void OnAttack()
    {
        // A damaging hit removes the bullet, so each bullet lands one hit.
        BulletManager.Instance.DestroyBullet(this);
    }
    public void Destroy()
    {
        Object.Destroy(Model);
        // Frees the model and releases its prefab resource, whereas DestroyBullet recycles the
        // model to the pool.
        Singleton<ResourceManager>.Instance.ReleaseResource(ModelName);
    }
    public TowerBase GetTower()
    {
        return Master;
    }
    public Vector3 GetPos()
    {
        return Model.transform.localPosition;
    }
    public MoveType GetTargetMoveType()
    {
        // The feeler filters by the tower's target move type, so the bullet hits only what the
        // tower targets.
        return Master.AtkTargetMoveType;
    }
}
/// <summary>
/// Per-id settings: movement speed in units per second and the name of the prefab to spawn.
/// </summary>
public class BulletConfig
{
    public BulletConfig(float speed,string modelName)
    {
        Speed = speed;
        ModelName = modelName;
    }
    //速度
    public float Speed { get; set; }
    //预制名
    public string ModelName { get; set; }
}
