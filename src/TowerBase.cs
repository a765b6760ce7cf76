/*
 * Shared state and economy for every tower. The constructor loads the config by id, resets level
 * and cooldown, and instantiates the model under the battle UI's tower root. Attack, cooldown in
 * seconds, upgrade cost and sell reward are derived from the config, the level and player talents.
 * Upgrading, selling and destroying update gold and the grid's open state. Save writes id, grid id
 * and level; Load restores level and grid and offsets the cooldown.
 */
using System;
using System.IO;
using UnityEngine;

public class TowerBase : InstantiateObjBase
{
    public TowerConfig config;
    private string levelUpEffName = "ta_shengji_effectpkg";

    public TowerBase(int id, Vector3 pos)
    {
        config = DataManager.Instance.GetTowerConfig(id);
        Build();
        Instantiate(ModelName, pos);
    }

    public TowerEunm Type
    {
        get
        {
            return (TowerEunm)config.Towertype;
        }
    }

    public int ID
    {
        get
        {
            return config.Id;
        }
    }

    public virtual int Atk
    {
        get
        {
            int addExAtk = GetExAtkOfOnceTower();
            // Example: config Atk 20, Exlevelatk 5, level 2, talent 3 and no extra gives 20 + 10 +
            // 3 + 0 = 33.
            return config.Atk + Level * config.Exlevelatk + PlayerData.Instance.GetTalent(ID) + addExAtk;


        }

    }
    private int GetExAtkOfOnceTower()
    {
        int atk = 0;
        int baseValue = 10;//基础攻击力的系数是关卡的20
        int exAtk = 5;//升级的单次伤害
        int talentEx = 4;//天赋的系数的伤害
        // Only ids 5, 9 and 11 gain this bonus. Example: stage 45, level 2, talent 1 gives
        // everyPass 2 and 20 + 20 + 4 = 44. Below stage 20 only the talent part counts.
        if (ID == 5 || ID == 9 || ID == 11)
        {
            int everyPass = LevelManager.Instance.Level / 20;
            atk += baseValue * everyPass;
            atk += exAtk * everyPass * Level;
            atk += PlayerData.Instance.GetTalent(ID) * talentEx;
        }
        return atk;
    }

    public float MaxCD
    {
        get
        {
            // The config holds milliseconds; 1500 becomes 1.5 s.
            return config.Maxcd * 1f / 1000f;
        }
    }

    public int Cost
    {
        get
        {
            return config.Cost;
        }
    }

    public string ModelName
    {
        get
        {
            return config.Modelname;
        }
    }

    public int BulletID
    {
        get
        {
            return config.Bulletid;
        }
    }

    public TowerBuildType BuildType
    {
        get
        {
            return (TowerBuildType)config.Buildtype;
        }
    }

    public MoveType AtkTargetMoveType
    {
        get
        {
            return (MoveType)config.Atktargetmovetype;
        }
    }

    public int GridId
    {
        get;
        set;
    }

    public float CD
    {
        get;
        protected set;
    }

    public int Level
    {
        get;
        private set;
    }

    public Vector3 SpawnPoint
    {
        get;
        set;
    }

    public bool isDestory
    {
        get;
        private set;
    }

    public bool LevelUpOK()
    {
        int cost = GetLevelCost();
        // Level rises only when CostGoldOK returns true. OnLevelUp and the effect then see the new
        // level.
        if (PlayerData.Instance.CostGoldOK(cost))
        {
            Level++;
            AudioTools.PlaySound("towerUp_soundpkg");
            OnLevelUp();
            levelUpEff();
            return true;
        }
        return false;
    }

    protected virtual void OnLevelUp()
    {

    }

    private void levelUpEff()
    {
        Transform root = BattleUI.Instance.GetEffectRoot();
        Vector3 pos = GetPos();
        // The position is captured before the asynchronous load, and each effect copy is removed
        // after 0.55 s.
        ResourceManager.Instance.CreateResource(levelUpEffName, (resid, obj) => {
            UnityEngine.Object resObj = ResourceManager.Instance.GetResource(levelUpEffName);
            GameObject goEff = UnityEngine.Object.Instantiate(resObj) as GameObject;
            goEff.transform.parent = root;
            goEff.transform.localScale = Vector3.one;
            goEff.transform.localPosition = pos;
            UnityEngine.Object.Destroy(goEff, 0.55f);
        });
    }

    /// <summary>
    /// 升级花费随等级增多,系数为0.5;
    /// </summary>
    /// <returns></returns>
    public int GetLevelCost()
    {
        int cost = Cost/2;
        int nextLevel = Level + 1;
        // Example: Cost 100, Exlevelcost 40 at level 0 gives 50 + (int)(40 * 1.0) = 90. At level 1
        // it gives 50 + (int)(40 * 1.5) = 110.
        cost += (int)(config.Exlevelcost * (0.5 * nextLevel + 0.5));
        return cost;
    }

    public int GetSellReward()
    {
        // Example: Cost 100 at level 2 returns round(100 * 3 * 0.75) = 225. It uses the base cost
        // only, not the upgrade prices paid.
        return Mathf.RoundToInt(Cost * (Level + 1) * 0.75f);

    }

    public void Sell()
    {
        int reward = GetSellReward();
        PlayerData.Instance.AddGold(reward);
        // This removes the tower from the manager's list, so loops over TowerList that sell must
        // iterate a copy, as SellAllTower does.
        TowerManager.Instance.DestroyTower(this);
        MainUI.Instance.CheckLibCost();
    }

    public void Build()
    {
        CD =  0;
        Level = 0;
        isDestory = false;
    }

    protected override Transform GetParent()
    {
        return BattleUI.Instance.GetTowerRoot();
    }

    public void SetGridId(int gridId)
    {
        GridId = gridId;
        MainUI.Instance.GridCloseOrOpen(gridId, true);
    }


    public virtual void Execute()
    {

    }

    public void Destroy()
    {
        OnDestroy();
        isDestory = true;
        // Only marks the tower and frees its grid. TowerManager.DestroyTower also removes it from
        // the list.
        MainUI.Instance.GridCloseOrOpen(GridId, false);
    }

    protected virtual void OnDestroy()
    {
        UnityEngine.Object.Destroy(Model);
    }

    public MoveType GetTargetMoveType()
    {
        return AtkTargetMoveType;
    }

    public void HideBody()
    {
        GetBody().SetActive(false);
    }

    public virtual GameObject GetBody()
    {
        return Model.transform.Find("body").gameObject;
    }

    public Vector3 GetPos()
    {
        return Model.transform.localPosition;
    }

    protected override void OnInitFinish()
    {
        GameObject go = GetBody();
        // The collider makes the body clickable for the level-up panel. HeroTower overrides this
        // hook without calling it, so its replacement model gets no click handler here.
        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = new Vector3(88f, 88f, 0);
        UIEventListener.Get(go).onClick = delegate (GameObject o)//添加点击弹出升级菜单
        {
            MainUI.Instance.OpenTowerLevelUpPanel(go);
        };
    }

    public void Save(BinaryWriter w)
    {
        w.Write(ID);
        w.Write(GridId);
        w.Write(Level);
    }

    public virtual void Load(int level, int gridId)
    {
        Level = level;
        SetGridId(gridId);
        float cdOffset = UnityEngine.Random.Range(0f, MaxCD);//随机值不在待机时发
        // CD is 0 after Build, so each loaded tower waits a random 0 to MaxCD seconds, which
        // spreads out the first shots.
        CD += cdOffset;
    }
}
