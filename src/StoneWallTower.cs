/*
 * Wall tower with its own hit points that holds enemies beside it. Each frame it creates its
 * health bar once the model exists. It then captures enemies within 50 horizontally and the
 * vertical collision range whose move type it targets, gives them an attack AI aimed at the wall,
 * and parks them 40 units to its side. It also fires its area attack on cooldown. OnAttack is the
 * damage path: hp drops by the wall's Atk and the tower is destroyed at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoneWallTower : TowerBase, IHpBarMaster, IAttacker
{
    private HpBar hpBar;
    private int maxHp = 15;
    private int hp;
    private OneToMoreAtk attacker;
    /// <summary>
    /// Units already captured. A listed unit is skipped by AddTargetOK, so its AI and position are
    /// set only once.
    /// </summary>
    private List<UnitBase> existList = new List<UnitBase>();
    private bool isFrist = true;
    private int levelUpAddHp = 15;//升级加血量
    private int levelUpAddEx = 0;//升级加增量

    public StoneWallTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0, -50f, 0);
        hp = maxHp;
        attacker = new OneToMoreAtk(this, new FeelerRectAll(this, 0));
    }

    public override void Execute()
    {
        base.Execute();
        if (isFrist && Model != null)
        {
            Init();
        }
        AddTargetBatAI();
        if (CD <= 0)
        {
            CD = MaxCD;
            Attack();
            return;
        }
        CD -= BattleFunction.DeltaTime;
    }

    private void AddTargetBatAI()
    {
        List<UnitBase> list = UnitManager.Instance.EnemyList;
        List<UnitBase> delList = new List<UnitBase>();


        list.ForEach(e => {
            if (AddTargetOK(e))
            {
                existList.Add(e);
                e.AI = new UnitAIAttack(e, this);
                e.SetPos(GetPausePos(e.GetPos()));
            }
        });
        
    }

    private bool AddTargetOK(UnitBase e)
    {
        if (existList.Contains(e))
        {
            return false;
        }
        Vector3 pos = e.Model.transform.localPosition;
        Vector3 selfPos = GetPos();
        float posX = selfPos.x - pos.x;
        float posY = pos.y - selfPos.y;
        float maxDis = 50f;
        bool posOk = Mathf.Abs(posX) <= maxDis && Mathf.Abs(posY) <= BattleFunction.VerticalCollisionCheck;
        // MoveType.Max in the config acts as a wildcard that accepts any enemy move type.
        bool moveTypeOk = (GetTargetMoveType() == MoveType.Max || GetTargetMoveType() == e.MoveType);
        return posOk && moveTypeOk;
    }

    private void Attack()
    {
        attacker.Execute();
    }

    private void Init()
    {
        isFrist = false;
        hpBar = new HpBar(this);

    }

    private Vector3 GetPausePos(Vector3 pos)
    {
        Vector3 selfPos = Model.transform.localPosition;
        float value = 40f;
        float xValue = 0;
        // Example: with the wall at x = 100, an enemy at x = 120 is parked at x = 140, and one at
        // x = 100 or less is parked at x = 60. Y and z are kept.
        if (pos.x - selfPos.x > 0)
        {
            xValue = selfPos.x + value;
        }
        else
        {
            xValue = selfPos.x - value;
        }
        return new Vector3(xValue, pos.y, pos.z);
    }

    protected override void OnLevelUp()
    {
        maxHp += levelUpAddHp;
        hp += levelUpAddHp;
        // Trace from maxHp 15: level-ups add 15, 27, 42 and 60, giving maxHp 30, 57, 99 and 159.
        // Each increment grows 3 more than the previous one did.
        levelUpAddHp += 12 + levelUpAddEx;
        levelUpAddEx += 3;
    }

    public int GetHpGridNum()
    {
        return 1;
    }

    public GameObject GetModel()
    {
        return Model;
    }

    public float GetSize()
    {
        return 50f;
    }

    public void OnAttack()
    {
        hp -= Atk;
        hpBar.UpdateHpShow(hp * 1f / maxHp);
        if (hp <= 0)
        {
            TowerManager.Instance.DestroyTower(this);
        }
    }

    public Vector3 GetHpBarPos()
    {
        return Vector3.up * 100f;
    }

    public TowerBase GetTower()
    {
        return this;
    }

    public override void Load(int level, int gridId)
    {
        base.Load(level, gridId);
        // The base Load only sets Level, so the hp growth of each level-up is replayed here.
        for (int i = 0; i < level; i++)
        {
            OnLevelUp();//城墙升级特殊
        }
    }
}
