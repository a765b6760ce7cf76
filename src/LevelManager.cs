/*
 * Drives enemy waves. Each update either starts the next level, when no enemies remain and
 * spawning is over, or spawns the next queued enemy at a random 0.2–1.5 s interval. A new level
 * builds its queue from a level config that repeats every 100 levels. Every tenth level waits 4
 * extra seconds before its first spawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelManager
{
    public static readonly LevelManager Instance = new LevelManager();
    private int LevelEnemyIdIndex;
    private float CreateEnemyCD;
    private List<int> enemyList = new List<int>();
    private float maxCdOfCreateEnemy = 1.5f;
    private bool isCreateEnemyOver = true;
    private float minCdOfCreateEnemy = 0.2f;
    private float newLevelCd = 1.5f;
    public float Per10LevelExCd = 4f;

    private LevelManager()
    {
        Level = 0;
    }
    public int Level { get; set; }
    public void ResetLevel()
    {
        Level = 0;
        LevelEnemyIdIndex = 0;
        enemyList.Clear();
    }
    public void LoadLevel(int oldLevel)
    {
        // Rounds down to a multiple of 10: saved level 47 resumes at 40, and the next
        // StartNewLevel plays 41.
        Level = (oldLevel / 10) * 10;
    }
    private void UpdateLevel()
    {
        var isCompleleNow = UnitManager.Instance.EnemyList.Count == 0 && isCreateEnemyOver;//当前关卡全部怪物生成并死亡（包括精英怪）
        if (isCompleleNow)
            StartNewLevel();
        else
        {
            LevelExecute();
        }
    }
    private void StartNewLevel()
    {
        Level++;
        AudioTools.PlaySound("levelStart_soundpkg",1f, 1f);
        LevelStartUI.Instance.Open();
        if (Time.timeScale >= 1.24)
            PlayerData.Instance.Save();
        LevelEnemyIdIndex = 0;
        // Level 20 waits 1.5 + 4 = 5.5 s before its first spawn; level 21 waits 1.5 s.
        CreateEnemyCD = Level % 10 != 0 ? newLevelCd : newLevelCd + Per10LevelExCd;
        enemyList.Clear();
        // Level 100 uses config 100 and level 101 reuses config 1.
        var lastlevel = CommonFunction.GetCurrectYuShu(Level, 100);
        List<int> idlist = Singleton<DataManager>.Instance.GetLevelConfig(lastlevel).Idlist;

        for (var i = 0; i < idlist.Count; i++)
        {
            // An id of 0 ends the list, and each id is queued Numlist[i] times: ids [3, 5, 0] with
            // counts [2, 1] queue 3, 3, 5.
            if (idlist[i] == 0) break;
            var id = idlist[i];
            var count = Singleton<DataManager>.Instance.GetLevelConfig(lastlevel).Numlist[i];

            for (var j = 0; j < count; j++) enemyList.Add(id);
        }
        isCreateEnemyOver = false;       
    }

    private void LevelExecute()
    {
        CreateEnemyCD -= BattleFunction.DeltaTime;
        if (CreateEnemyCD > 0) return;
        // The interval is rerolled even when the queue is empty, so spawning is marked over one
        // interval after the last enemy.
        CreateEnemyCD = UnityEngine.Random.Range(minCdOfCreateEnemy, maxCdOfCreateEnemy);
        if (LevelEnemyIdIndex < enemyList.Count)
        {
            CreateEnemy(enemyList[LevelEnemyIdIndex]);
            LevelEnemyIdIndex++;
        }
        else
        {
            //当前关卡怪物已经刷新完毕
            isCreateEnemyOver = true;
        }
    }
    private void CreateEnemy(int id)
    {
        var pos = BattleUI.Instance.GetEnemyBornPos();
        var enemy = UnitManager.Instance.CreateEnemy(pos, id);
        enemy.Dir = GameDirection.right;
        enemy.AI = new UnitAIMove(enemy);
    }

    public int GetLevelPowerFactor()
    {
        // Integer division gives 0 for levels 0–99 and 1 for 100–199.
        return Level/100;
    }
    public void Update()
    {
        UpdateLevel();
    }
}
