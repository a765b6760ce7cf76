/*
 * Singleton that runs the game flow. It starts sessions, pauses and resumes through
 * Time.timeScale, and tears a session down on game over, reset or return to login. IsGameGoOn
 * gates GameMainLoopUpdate. Each call updates towers, enemies and bullets, then the main UI and
 * level spawner, then checks whether an enemy reached the die position.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class GameContraller
{
    public static readonly GameContraller Instance = new GameContraller();
    private float normalTime = 1.25f;
    private float markTimeScale = 1.25f;
    private float preStartOneScale = 1f;
    private GameContraller()
    {IsGameGoOn = false;}
    public bool IsGameGoOn { get; set; }
    public void PauseGame()
    {
        // When already paused, keeps the earlier saved scale, so pausing twice doesn't make
        // GoOnGame resume at 0.
        markTimeScale = Time.timeScale == 0? markTimeScale: Time.timeScale;
        Time.timeScale = 0f;
        GameLoopOver();
    }

    public bool IsNormalTimeScale { get { return Time.timeScale == normalTime; } }
    public void ChangeTimeScale()
    {
        // Any scale other than normalTime, including 0 or 1, switches to normalTime; only
        // normalTime switches to 2.
        Time.timeScale = Time.timeScale == normalTime ? 2 : normalTime;
    }

    public void GoOnGame()
    {
        Time.timeScale = markTimeScale;
        GameLoopStart();
    }
    //一次倍速
    public void StartOneTimeScale()
    {
        // Calling this twice without EndOneTimeScale overwrites the saved scale with 1.
        preStartOneScale = Time.timeScale;
        Time.timeScale = 1f;
    }
    public void EndOneTimeScale()
    {
        Time.timeScale = preStartOneScale;
    }

    public void GameAwake()
    {
    }
    public void PreGameStart()
    {
        ChangeDayEffectUI.Instance.Open(1.5f, 0.25f);
        CommonFunction.Schedule(0.3f, delegate (Timer t){
            Instance.GameStart();
        });
    }
    public void GameStart()
    {
        AudioTools.PlayMusic("mainBGM_soundpkg",0.5f, true);
        // Both the live and the saved scale are set, so a pause before any speed change resumes at
        // normal speed.
        Time.timeScale = normalTime;
        markTimeScale = normalTime;
        PlayerData.Instance.ResetMarkData();
        LevelManager.Instance.ResetLevel();
        BattleUI.Instance.Open();
        MainUI.Instance.Open();
        // No save file means a first run: starting gold and a scripted hero and guide. Otherwise
        // the save loads 0.1 s later.
        if (IsFristOpenGame())
        {
            InitGame();
        }
        else
        {
            CommonFunction.Schedule(0.1f, delegate (Timer t) {
                PlayerData.Instance.Load();
            });
        }
        // The loop starts 2 s in, and the hero check runs then, after the 0.1 s load, so a hero
        // restored from the save is not created again.
        Singleton<TimerManager>.Instance.Schedule(2f, delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer);
            StartBattle();
            CheckHasHero();
        }, true);       
    }

    private void CheckHasHero()
    {
        var hero = TowerManager.Instance.GetHeroTower();
        if (hero==null)
        {
            MainUI.Instance.CreateHero();
        }
    }

    private void StartBattle()
    {
        GameContraller.Instance.GameLoopStart();
    }

    private void CreateHero()
    {
        MainUI.Instance.CreateHero();
    }

    private void InitGame()
    {
        PlayerData.Instance.AddGold(100);

        // At 0.1 s the hero is created and a UI mask opens; at 4 s the mask closes and the guide
        // opens.
        Singleton<TimerManager>.Instance.Schedule(0.1f, delegate (Timer timer)
       {
           Singleton<TimerManager>.Instance.Dispose(timer);
           CreateHero();
           MainUI.Instance.OpenUIMask();
       }, true);

        Singleton<TimerManager>.Instance.Schedule(4f, delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer);
            MainUI.Instance.CloseUIMask();
            GuideUI.Instance.Open();
        }, true);

    }

    public bool IsFristOpenGame()
    {
        var path = PlayerData.Instance.GetSaveDataPath();
        return !File.Exists(path);
    }

    public void GameLoopStart()
    {
        IsGameGoOn = true;
    }

    public void GameLoopOver()
    {
        IsGameGoOn = false;
    }

    public void GameOver()
    {
        GameLoopOver();
        // Save runs before ReleaseAll because it writes the live tower list, which the release
        // clears.
        Time.timeScale = 1f;
        PlayerData.Instance.Save();
        ReleaseAll();
        GameOverUI.Instance.Open();
    }
    private void ReleaseAll()
    {
        BattleUI.Instance.Release();
        MainUI.Instance.Release();
        TowerManager.Instance.ReleaseTowerList();
        UnitManager.Instance.ReleaseEnemyList();
        BulletManager.Instance.ReleaseBullet();
    }
    public void ResetGame()
    {
        GameLoopOver();
        Time.timeScale = 1f;
        // Towers are sold and the level zeroed before Save, so the file records an empty board at
        // level 0.
        TowerManager.Instance.SellAllTower();
        LevelManager.Instance.Level = 0;
        PlayerData.Instance.Save();
        ReleaseAll();
        PreGameStart();
    }
    public void newGame()
    { 
        // Unlike ResetGame, the wipe comes 0.8 s after the new session begins. By then the save
        // load (0.3 s + 0.1 s) may have recreated towers, which the sell removes.
        PreGameStart();
        CommonFunction.Schedule(0.8f, delegate (Timer t) {
            TowerManager.Instance.SellAllTower();
            LevelManager.Instance.Level = 0;
            PlayerData.Instance.Save();
        });
    }
    public void BackToLogin(bool isFromMain=true)
    {
        Time.timeScale = 1f;
        ChangeDayEffectUI.Instance.Open(1.5f, 0.25f);
        if (isFromMain)
        {
            PlayerData.Instance.Save();
            ReleaseAll();
        }
        LoginUI.Instance.Open();
    }
    public void GameMainLoopUpdate()
    {
        if (!Instance.IsGameGoOn)
        {
            return;
        }

        UpdateTower();  
        UpdateEnemy();
        UpdateBullet();
        MainUI.Instance.Update();
        LevelManager.Instance.Update();
        UpdateCheckGameOver();
    }

    void UpdateCheckGameOver()
    {
        var diePos = BattleUI.Instance.GetDiePos();
        foreach (UnitBase t in UnitManager.Instance.EnemyList)
        {
            var pos = t.GetPos();
            // An enemy ends the game when it is at or left of diePos.x and no more than 10 units
            // below diePos.y. With diePos (0, 100), an enemy at (-5, 95) triggers it and one at
            // (-5, 85) does not.
            if (pos.x<=diePos.x&&pos.y>=diePos.y-10f)
            {
                GameOver();
                return;
            }
        }
    }
    void UpdateEnemy()
    {
        // Each update pass iterates a copy, because List.ForEach throws if the live list changes;
        // enemies added during the pass wait for the next frame.
        var list = new List<UnitBase>(UnitManager.Instance.EnemyList);
        list.ForEach(delegate(UnitBase enemy) {
                   enemy.Execute();
        });
    }
    void UpdateTower()
    {
        var list = new List<TowerBase>(TowerManager.Instance.TowerList);
        list.ForEach(delegate (TowerBase tower){
            tower.Execute();
        });
    }
    void UpdateBullet()
    {
        var list = new List<BulletBase>(BulletManager.Instance.BulletList);
        list.ForEach(delegate (BulletBase bullet) {
            bullet.Execute();
        });
    }

}
