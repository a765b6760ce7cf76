/*
 * Enemy unit built from a monster config. It derives its stats, spawns its model, runs its current
 * AI state and buffs each step, and reacts to hits with damage numbers, effects, knockback and
 * death. The constructor loads the config, then Build sets the stats, and only then is the model
 * instantiated. Execute is the per-step entry: the AI runs first, then the buffs, then any buff
 * removals requested during the step. OnAttack lowers Hp, and the Hp setter calls Die at zero or
 * below; Die pays a reward, spawns effects and asks UnitManager to destroy the unit and drop it
 * from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 单元，对象池时，创建在对象池里
/// </summary>
public class UnitBase :InstantiateObjBase,IHpBarMaster
{
    public UnitBase(int id, Vector3 pos)
    {
        // This must come first, because Build and the MaxHp, ID and Size getters all read config.
        config = Singleton<DataManager>.Instance.GetMonsterConfig(id);        
        // Build sets layer 0, stores speed as thousandths of the config value (50 becomes 0.05),
        // sets full Hp, chooses walk or fly from Isfly, and creates an empty buff list; Hp is set
        // through its setter, so a MaxHp of 0 or less would call Die here.
        Build();
        Instantiate(config.Modelname, pos);
    }

    
    //配置
    public MonsterConfig config
    {
        get;
        set;
    }

    //ID
    public int ID 
    { get{return config.Id;
        }}

    //血量血条
    private HpBar hpBar;
    //血量
    private int hp;


    //buff集合
    private List<BuffBase> buffList;

    //list集合删除元素
    private List<BuffBase> deleteBuffList = new List<BuffBase>();

    //名字
    private string ShowHpDevModelName = "ShowHp_modelpkg";

    //最大血量
    public int MaxHp
    {
        get
        {
            // For bosses, the level bonus term is multiplied by 10.
            int scale = isBoos ? 10 : 1;
            int powerFactor = LevelManager.Instance.GetLevelPowerFactor();
            // Example: with powerFactor 2 and Maxhp 100, a normal unit gets 3·100 + 2·300 = 900
            // and a boss gets 300 + 6000 = 6300. The value is recomputed on each read, so the hp
            // bar ratio uses the current level factor.
            return (powerFactor + 1) * (config.Maxhp) + powerFactor * 300 * scale;
        }
    }

    //移动速度
    public float Speed
    { get; set; }

    //攻击力
    public int Atk
    { get; set; }

    //单元名称
    public string ModelName
    { get
        {
            return config.Modelname;
        }
    }

   
    //当前AI放这儿
    public UnitAIBase AI
    { get; set; }

    //血量
    public int Hp
    {
        get
        {
            return hp;
        }
        set
        {
            hp = value;
            // Die is called from inside the setter, so any write that reaches 0 or below ends the
            // unit.
            if(hp <= 0)
            {
                Die();
            }
        }
    }

    //方向
    public GameDirection Dir
    {
        get;
        set;
    }

    //拥有layer
    public int Layer
    {
        get;
        private set;
    }

    //是否是boos
    public bool isBoos
    {
        get
        {
            return config.Isboss == 1;
        }
    }

    //移动方式,地面，get：获取移动方式，比如飞行或不飞行
    public MoveType MoveType
    {
        get;
        set;
    }

    //是否已经死亡
    public bool isDeath
    {
        get;
        private set;
    }
    //区分颜色
    float Scale
    {
        get
        {
            // The integer % is evaluated first, then the float division: Id 17 gives 7 / 3 · 0.1 ≈
            // 0.233, so Scale ≈ 1.233; for non-negative ids the result lies between 1.0 and 1.3.
            return 1 + config.Id % 10 / 3f * 0.1f;
        }
    }
    //根据UI制作ID获得sizegan
    public  float Size
    {
        get
        {
            float baseSize = 50f;
            // Example: config.Scale 1000 and Id 17 give 50 · 1 · 1.233 ≈ 61.7.
            return baseSize * config.Scale / 1000f * Scale;
        }
    }

    /// <summary>
    /// 获取大小
    /// </summary>
    /// <returns>大小.</returns>
    public float GetSize()
    {
        return Size;
    }
    /// <summary>
    /// 血条网格数量
    /// </summary>
    /// <returns></returns>
    public int GetHpGridNum()
    {
        return config.Hpgridnum;
    }
    /// <summary>
    /// 获得模型
    /// </summary>
    /// <returns></returns>
    public GameObject GetModel()
    {
        return Model;
    }

    public GameObject GetBody()
    {
        // The visible sprite is on the child named content; scaling, tinting and mirroring all act
        // on this child.
        return Model.transform.Find("content").gameObject;
    }

    //添加BUFF
    public void AddBuff(BuffBase buff)
    {
        // A buff added here first runs on the unit's next Execute.
        buffList.Add(buff);
    }
    //移除BUFF
    public void RemoveBuff(BuffBase buff)
    {
        // Removal waits until the end of Execute, so a buff can remove itself while the buff list
        // is being walked.
        deleteBuffList.Add(buff);
    }

    public BuffBase GetBuff(BuffType type)
    {
        BuffBase buff = null;
        // There is no early exit, so when several buffs share a type the last one in the list is
        // returned.
        buffList.ForEach((b) =>
        {
            if(b.type == type)
            {
                buff = b;
            }
        });
        return buff;
    }

    /// <summary>
    /// UI界面血条,实例化完成后调用
    /// </summary>
    protected override void OnInitFinish()
    {
        //创建HPbar并进行组件部分的赋值
        hpBar = new HpBar(this);
        //改变大小
        GetBody().transform.localScale = Scale * GetBody().transform.localScale;
        //添加到这并起一个图鉴的作用
        string str = GetBody().GetComponent<UISprite>().spriteName;
        // Runs once the model exists: it creates the hp bar, applies the id-based Scale to the
        // body, then passes the id and the body's sprite name to MainUI.
        MainUI.Instance.CheckTopistID(ID, str);
    }

    /// <summary>
    /// 构建单位
    /// </summary>
    protected void Build()
    {
        //単位のレイヤー
        Layer = 0;
        //単位のスピード
        Speed = config.Speed * 1f / 1000;
        //単位の体力
        Hp = MaxHp;
        //死亡状態
        isDeath = false;
        //移動タイプ
        MoveType = config.Isfly == 1 ? MoveType.fly : MoveType.wolk;
        //buff集合
        buffList = new List<BuffBase>();
    }

    //设置位置
    public void SetPos(Vector3 v)
    {
        Model.transform.localPosition = v;
    }

    /// <summary>
    /// 获得应该放在哪个父类下
    /// </summary>
    /// <returns></returns>
    protected override Transform GetParent()
    {
       // Unit models are parented under the battle UI's enemy root.
       return BattleUI.Instance.GetEnemyRoot();
    }

    //判断是否拥有某种类型的buff
    public bool HasBuff(BuffType t)
    {
        bool res = false;
        // The result is true if any buff in the list has the given type.
        buffList.ForEach((i) => 
        {
            if(i.type == t)
            {
                res = true;
            }
        });

        return res;
    }

    public void OnAttack(Damage damage)
    {
        PlayOnAttackSound();
        //增加伤害
        if(damage.DamageValue > 0)
        {
            // An integer Range(1, 101) yields 1 to 100, so the crit chance is 3 in 100. A crit
            // raises damage by half (10 becomes 15) and writes the new value back into the
            // caller's Damage object.
            if(UnityEngine.Random.Range(1, 101) <= 3)
            {
                damage.DamageValue = (int)(damage.DamageValue * 1.5);
                CreateCritEff();
                BattleUI.Instance.ShakeBattle();
            }

            //增加击退效果
            new RepelDebuff(30).AddBuff(this);
            //增加伤害特效
            CreateOnAttackEff();
            // Every positive hit has already added a 30 repel debuff and a red flash; the popup
            // shows the final, possibly crit-raised, value.
            CreateDamageEff(damage.DamageValue);
            // The Hp setter calls Die when Hp reaches 0 or below; the bar update on the next line
            // still runs after that, with a ratio of 0 or less.
            Hp -= damage.DamageValue;
            hpBar.UpdateHpShow((Hp * 1.0f) / (MaxHp));
        }

        //添加buff特效
        if(damage.BuffList != null)
        {
            // Buffs are applied even when DamageValue is 0 or negative, so a hit can carry effects
            // alone.
            damage.BuffList.ForEach((b) =>
            {
                b.AddBuff(this);
            });
        }
    }

    //被攻击音效
    void PlayOnAttackSound ()
    {
        // An integer Range excludes its upper bound, so id is 1 or 2.
        int id = UnityEngine.Random.Range(1,3);
        AudioTools.PlaySound("onAttack0" + id.ToString() + "_soundpkg");
        AudioTools.PlaySound("onAttack_soundpkg");
    }

    //被攻击闪变色
    void CreateOnAttackEff()
    {
        TweenColor tween = GetBody().GetComponent<TweenColor>();
        if (tween == null)
        {
            tween = GetBody().AddComponent<TweenColor>();
        }
        tween.from = Color.white;
        tween.to = Color.red;

        //红色过渡变白的动画曲线
        AnimationCurve curve = tween.animationCurve;
        // Starting from the tween's default keys at times 0 and 1, these three calls leave keys
        // (0,0), (0.5,1) and (1,0), so the colour goes white to red and back. On later hits the
        // existing 0.5 key blocks the duplicate and key 2 is the (1,0) key, so the curve stays the
        // same.
        curve.AddKey(0.5f, 1);
        curve.RemoveKey(2);
        curve.AddKey(1f, 0);

        tween.duration = 0.5f;
        tween.style = UITweener.Style.Once;
        tween.ignoreTimeScale = false;

        tween.ResetToBeginning();
        // Enabled again before replaying, because a finished Once-style tween ends up disabled.
        tween.enabled = true;
        tween.PlayForward();
    }

    //创建暴击效果
    void CreateCritEff()
    {
        string effName = "Crit_modelpkg";
        Singleton<ResourceManager>.Instance.CreateResource(effName, (int res, object para) =>
        {
            GameObject obj = Singleton<ResourceManager>.Instance.GetResource(effName) as GameObject;
            GameObject go = GameObject.Instantiate(obj);
            go.transform.parent = BattleUI.Instance.GetEffectRoot();
            // The position is read when the load callback runs, so the flash appears wherever the
            // unit is at that moment.
            go.transform.localPosition = Model.transform.localPosition;
            go.transform.localScale = Vector3.one;
            Singleton<TimerManager>.Instance.Schedule(2, (timer) =>
            {
                Singleton<TimerManager>.Instance.Dispose(timer);
                if (go != null)
                {
                    GameObject.Destroy(go);

                }
            }, true);
        });
    }
    /// <summary>
    /// 创造伤害特效
    /// </summary>
    /// <param name="value"></param>
    private void CreateDamageEff(int value)
    {
        //限制数量，防止过多卡顿
        if(damageEffCount > damageEffCountLimit)
        {
            // The counter belongs to this unit and rises in InitDamageEff. Because the test is >
            // 3, up to four numbers can show at once, and loads that have not finished are not
            // counted yet.
            return;
        }

        // Get appends (Clone) to this name, which matches the name Unity gives to the copies
        // instantiated below.
        GameObject o = PoolManager.Instance.Get(ShowHpDevModelName);
        //检查对象池有没有这个GameObject，有的话就直接使用
        if (o != null)
        {
            InitDamageEff(o, value);
            return;
        }
        //如果对象池中没有,则创建个伤害效果
        Singleton<ResourceManager>.Instance.CreateResource(ShowHpDevModelName,
            (int res, object para) =>
            {
                GameObject obj = Singleton<ResourceManager>.Instance.GetResource(ShowHpDevModelName) as GameObject;//资源管理器调用实例化出来
                GameObject go = GameObject.Instantiate(obj);//unity实例化

                InitDamageEff(go, value);
            });
    }

    //实例化伤害效果
    void InitDamageEff(GameObject obj, int value)
    {
        // Decremented in the 1.5-second timer below, whether or not the object still exists.
        damageEffCount++;
        //设置好父类
        obj.transform.parent = BattleUI.Instance.GetEffectRoot();
        //设置其位置就是人物的位置加
        obj.transform.localPosition = GetCheckPos() + Vector3.up * Size;
        obj.transform.localScale = Vector3.one;
        //设置旋转为0
        obj.transform.rotation = Quaternion.identity;

        // The label and its three tweens are on the child named body; a reused pooled copy is
        // reset here each time.
        GameObject body = obj.transform.Find("body").gameObject;
        body.transform.localPosition = Vector3.zero;
        //获取"body"
        body.GetComponent<UILabel>().text = value.ToString();
        // num lies in [1.25, 1.51) and drives both the rise and the growth: 1.4 lifts the text 140
        // units and scales it to 1.68.
        float num = UnityEngine.Random.Range(1.25f, 1.51f);
        //向上移动
        TweenPosition tween = body.GetComponent<TweenPosition>();
        tween.enabled = true;
        tween.from = body.transform.localPosition;
        tween.to = body.transform.localPosition + Vector3.up * 100 * num;
        tween.ResetToBeginning();
        tween.PlayForward();

        //变大
        TweenScale tweenScale = body.GetComponent<TweenScale>();
        tweenScale.from = Vector3.one;
        tweenScale.to = Vector3.one * num * 1.2f;
        tweenScale.enabled = true;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        //颜色变化
        TweenColor tweenColor = body.GetComponent<TweenColor>();
        tweenColor.from = Color.red;
        tweenColor.to = Color.white;
        tweenColor.enabled = true;
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();

        // After 1.5 seconds the popup goes back to the pool; its parent is the effect root, so
        // Recycle accepts it.
        Singleton<TimerManager>.Instance.Schedule(1.5f, (timer) =>
        {
            damageEffCount--;
            Singleton<TimerManager>.Instance.Dispose(timer);
            if(obj != null)
            {
                //回收
                PoolManager.Instance.Recycle(obj);
            }
            
        }, true);
    }

    //伤害效果个数记数(用来记录已经创建了的个数)
    private int damageEffCount = 0;
    //伤害效果个数上限
    private int damageEffCountLimit = 3;

    /// <summary>
    /// 金币和死亡特效名字
    /// </summary>
    private string CoinEffName = "coin_modelpkg";
    private string DieEffName = "diren_sw_effectpkg";

    //死亡函数
    public void Die()
    {
        isDeath = true;
        SendReward();
        CreateCoinEff();
        CreateDieEff();
        //播放单元消失声音
        AudioTools.PlaySound("coin_soundpkg");
        // UnitManager calls Destroy on this unit and removes it from the enemy list.
        UnitManager.Instance.DestroyEnemy(this);
    }

    //奖励
    private void SendReward()
    {
        // Integer division: level 120 gives 2 + 120 / 50 = 4.
        int reward = 2 + LevelManager.Instance.Level / 50;
        PlayerData.Instance.RewardFromEnemy(reward);
    }

    //销毁
    public void Destroy()
    {
        // The model is hidden at once but only destroyed after 0.5 seconds, and then the model
        // resource is released.
        Model.SetActive(false);
        GameObject.Destroy(Model, 0.5f);
        Singleton<ResourceManager>.Instance.ReleaseResource(ModelName);
    }

    //创建金币消亡
    void CreateCoinEff()
    {
        Transform parent = BattleUI.Instance.GetEffectRoot();
        // Parent and position are captured before the load callback runs, so the effect appears
        // where the unit died even after its model is gone.
        Vector3 pos = GetPos();
        Singleton<ResourceManager>.Instance.CreateResource(CoinEffName, (int resid, object obj) =>
        {
            UnityEngine.Object o = Singleton<ResourceManager>.Instance.GetResource(CoinEffName);
            GameObject g = UnityEngine.Object.Instantiate(o) as GameObject;
            g.transform.parent = parent;
            g.transform.localScale = Vector3.one;
            g.transform.localPosition = pos;
            GameObject.Destroy(g, 0.55f);
        });
    }

    //创建死亡效果
    void CreateDieEff()
    {
        Transform parent = BattleUI.Instance.GetEffectRoot();
        Vector3 pos = GetPos();
        Singleton<ResourceManager>.Instance.CreateResource(DieEffName, (int resid, object obj) =>
        {
            UnityEngine.Object o = Singleton<ResourceManager>.Instance.GetResource(DieEffName);
            GameObject go = UnityEngine.Object.Instantiate(o) as GameObject;
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = pos;
            GameObject.Destroy(go, 0.55f);
        });
    }



    //执行
    public void Execute()
    {
        //执行AI
        if(AI != null)
        {
            // If the current state assigns a new AI during this call, the call still completes on
            // the old state, and the new state runs on the next Execute.
            AI.Execute();
        }

        //遍历buff集合
        new List<BuffBase>(buffList).ForEach((b) => {
            // Buffs run over a copy of the list, so a buff added during this loop does not run
            // until the next Execute.
            b.Execute();
        });

        // Applies the removals requested through RemoveBuff during this step.
        deleteBuffList.ForEach((b) => { 
            buffList.Remove(b);
        }); 
        deleteBuffList.Clear();

    }

    //获得位置
    public Vector3 GetPos()
    {
        return Model != null ? Model.transform.localPosition : Vector3.zero;

    }

    //获得位置 坐标
    public Vector3 GetCheckPos()
    {
        if (Model == null)
        {
            return Vector3.zero;
        }
        else
        {
            // Flying units are hit-tested 60 units above their model position.
            return MoveType == MoveType.wolk ? GetPos() : GetPos() + Vector3.up * 60;
        }
    }

    //获得hp血条位置
    public Vector3 GetHpBarPos()
    {
        // This offset is relative to the unit: walkers get twice Size upward, and flyers get
        // another 100 on top.
        return MoveType == MoveType.wolk ? Vector3.up * Size * 2 : Vector3.up * (Size * 2 + 100);
    }

    //增加Layer数量
    public void LayerUp()
    {
        // Raised by UnitAIJump and lowered by UnitAIDrop; BattleUI converts the layer into a
        // height.
        Layer++;
    }

    //改变朝向
    public void turnDir()
    {
        //判断三目运算符，判断只有两种状态
        Dir = Dir == GameDirection.left ? GameDirection.right : GameDirection.left;
        Transform trans = GetBody().transform;
        //获得模型的缩放
        Vector3 scale = trans.localScale;
        // Negating x mirrors the sprite to face the new direction; any Dir other than left becomes
        // left.
        trans.localScale = new Vector3(-scale.x, scale.y, scale.z);
    }

    //下落
    public void Drop()
    {
        Layer--;
    }
}
