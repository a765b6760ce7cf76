using UnityEngine;
using Xunit;

/// <summary>Game rules checked in-process: timers, the wave table index, tower damage and the buffs on a unit.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void TimersRunOnGameTimeOnceOrUntilDisposed()
    {
        var timers = Singleton<TimerManager>.Instance;
        int once = 0, repeated = 0, late = 0, self = 0;
        Time.timeScale = 0;
        CommonFunction.Schedule(0.1f, t => once++);
        EngineHost.Run(1);
        Assert.Equal(0, once);
        Time.timeScale = 1;
        EngineHost.Run(0.2f);
        Assert.Equal(1, once);
        EngineHost.Run(0.5f);
        Assert.Equal(1, once);

        Timer repeat = timers.Schedule(0.1f, t => repeated++, true);
        EngineHost.Run(0.5f);
        Assert.InRange(repeated, 4, 5);
        timers.Dispose(repeat);
        int before = repeated;
        EngineHost.Run(0.5f);
        Assert.Equal(before, repeated);

        // Within one tick: the first disposes itself and the second, and schedules a third for later.
        Timer second = null;
        timers.Schedule(0.1f, t =>
        {
            timers.Dispose(t);
            timers.Dispose(second);
            timers.Schedule(0.1f, t3 => { late++; timers.Dispose(t3); }, true);
        }, true);
        second = timers.Schedule(0.1f, t => late += 100, true);
        timers.Schedule(0.1f, t => { self++; timers.Dispose(t.onTimerTick); }, true);
        EngineHost.Run(0.5f);
        Assert.Equal(1, late);
        Assert.Equal(1, self);
    }

    [Fact]
    public void WaveTableIndexWrapsEveryHundredWaves()
    {
        Assert.Equal(1, CommonFunction.GetCurrectYuShu(101, 100));
        Assert.Equal(100, CommonFunction.GetCurrectYuShu(100, 100));
        Assert.Equal(100, CommonFunction.GetCurrectYuShu(200, 100));
        Assert.Equal(99, CommonFunction.GetCurrectYuShu(99, 100));
    }

    static readonly Vector3 Cell = new Vector3(200, -437, 0);

    /// <summary>
    /// A loaded game as GameContraller.GameStart leaves it (1000 gold, every talent at this value), with
    /// the battle loop off: the test runs the towers' and enemies' steps as the loop does.
    /// </summary>
    static void OpenBattle(int talent)
    {
        LoadSave(1000, talent);
        BattleUI.Instance.Open();
        MainUI.Instance.Open();
        EngineHost.Step();
        GameContraller.Instance.GameLoopOver();
        Time.timeScale = 1;
    }

    /// <summary>Runs the test on tower ID and a kind-7 enemy on one cell of an opened battle, then clears it.</summary>
    static void InBattle(int talent, int towerId, Action<TowerBase, UnitBase> test)
    {
        OpenBattle(talent);
        try { test(TowerManager.Instance.CreateTower(Cell, towerId), UnitManager.Instance.CreateEnemy(Cell, 7)); }
        finally { CloseBattle(); }
    }

    static void CloseBattle()
    {
        TowerManager.Instance.ReleaseTowerList();
        UnitManager.Instance.ReleaseEnemyList();
        BattleUI.Instance.Release();
        MainUI.Instance.Release();
        LoadSave(0, 0);
    }

    /// <summary>Loads a save of wave 0 with this gold and every talent at this value, in the save's field order.</summary>
    static void LoadSave(int gold, int talent)
    {
        using (var w = new BinaryWriter(File.Create(PlayerData.Instance.GetSaveDataPath())))
        {
            foreach (int v in new[] { 3, 0, gold, 0, 0, 0 }) w.Write(v);
            for (int id = 1; id <= 24; id++) { w.Write(id); w.Write(talent); }
        }
        PlayerData.Instance.Load();
    }

    /// <summary>Runs the tower's steps until it hits; the hit takes damage, or 1.5 times it on a 3% crit.</summary>
    static void Hit(TowerBase tower, UnitBase enemy, int damage)
    {
        int hp = enemy.Hp;
        for (int i = 0; i < 200 && enemy.Hp == hp; i++) tower.Execute();
        Assert.Contains(hp - enemy.Hp, new[] { damage, (int)(damage * 1.5) });
    }

    static void Frames(UnitBase enemy, int frames)
    {
        for (int i = 0; i < frames; i++) enemy.Execute();
    }

    [Fact]
    public void TowerHitsForItsAttackPlusLevelAndTalent()
    {
        InBattle(2, 1, (tower, enemy) =>
        {
            TowerConfig config = tower.config;
            Assert.Equal(config.Atk + 2, tower.Atk);
            Hit(tower, enemy, config.Atk + 2);
            Assert.True(tower.LevelUpOK());
            Assert.Equal(config.Atk + config.Exlevelatk + 2, tower.Atk);
            Hit(tower, enemy, config.Atk + config.Exlevelatk + 2);
        });
    }

    [Fact]
    public void IceSlowsOnceAndWearsOffAndRepelLeavesAResist()
    {
        InBattle(0, 2, (ice, enemy) =>
        {
            float speed = enemy.Speed;
            Hit(ice, enemy, ice.Atk);
            Assert.Equal(speed * 0.7f, enemy.Speed, 3);
            Assert.True(enemy.HasBuff(BuffType.Repel));
            Assert.IsType<UnitAIRepel>(enemy.AI);

            Frames(enemy, 10);
            Assert.False(enemy.HasBuff(BuffType.Repel));
            Assert.True(enemy.HasBuff(BuffType.RebelResist));
            Assert.Null(enemy.AI);

            Hit(ice, enemy, ice.Atk);
            Assert.Equal(speed * 0.7f, enemy.Speed, 3);
            Assert.False(enemy.HasBuff(BuffType.Repel));

            Frames(enemy, 120);
            Assert.Equal(speed, enemy.Speed, 3);
            Assert.False(enemy.HasBuff(BuffType.Ice));
            Assert.False(enemy.HasBuff(BuffType.RebelResist));
            Hit(ice, enemy, ice.Atk);
            Assert.True(enemy.HasBuff(BuffType.Repel));
        });
    }

    [Fact]
    public void FireBurnsTwiceThenGoesOut()
    {
        InBattle(0, 6, (fire, enemy) =>
        {
            int burn = fire.Atk;
            Hit(fire, enemy, fire.Atk);
            Assert.True(enemy.HasBuff(BuffType.Fire));
            var burns = new[] { burn, (int)(burn * 1.5) };
            int hp = enemy.Hp;
            Frames(enemy, 75);
            Assert.Contains(hp - enemy.Hp, burns);
            hp = enemy.Hp;
            Frames(enemy, 45);
            Assert.Contains(hp - enemy.Hp, burns);
            Assert.False(enemy.HasBuff(BuffType.Fire));
            hp = enemy.Hp;
            Frames(enemy, 100);
            Assert.Equal(hp, enemy.Hp);
        });
    }
}
