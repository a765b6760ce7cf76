/*
 * Keeps the list of live enemies. CreateEnemy builds an Enemy from a monster config id and a
 * position and adds it to the list. DestroyEnemy destroys an enemy's model and removes it from the
 * list, and ReleaseEnemyList does that for every enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitManager
{


    public static readonly UnitManager Instance = new UnitManager();

    //敌人列表
    private List<UnitBase> enemyList = new List<UnitBase>();


    public UnitManager()
    {

    }

    public List<UnitBase> EnemyList
    {
        get
        {
            return enemyList;
        }
    }

    public Enemy CreateEnemy(Vector3 pos,int id = 1)
    {
        //依赖数据管理器
        if (Singleton<DataManager>.Instance.GetMonsterConfig(id) == null)
        {
            // This only logs; the enemy is still constructed with the same id.
            Debug.Log("config == null");
        }
        Enemy e = new Enemy(id, pos); //怪物类的ID为怪物数据表中的ID
        enemyList.Add(e);
        return e;
    }


    /// <summary>
    /// 销毁怪物
    /// </summary>
    public void DestroyEnemy(UnitBase enemy)
    {
        enemy.Destroy();
        enemyList.Remove(enemy);
    }
    /// <summary>
    /// 释放怪物管理器
    /// </summary>
    public void ReleaseEnemyList()
    {
        // Iterates a copy because DestroyEnemy removes entries from enemyList during the loop.
        new List<UnitBase>(enemyList).ForEach((e) => 
        {
            DestroyEnemy(e);
        });
        enemyList.Clear();
    }
}
