/*
 * Singleton registry of the live towers. CreateTower maps a config id to its tower class and
 * records it. DestroyTower tears a tower down and drops it from the list, so SellAllTower and
 * ReleaseTowerList iterate copies. The hero is the tower with id 14, and SellAllTower leaves it in
 * place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TowerManager
{
    public static readonly TowerManager Instance = new TowerManager();
    private List<TowerBase> towerList = new List<TowerBase>();
    const int heroTowerId = 14;

    public List<TowerBase> TowerList
    {
        get
        {
            return towerList;
        }
    }

    public TowerBase CreateTower(Vector3 pos, int id)
    {
        // SwitchTower returns null for an unmapped id, and that result is added and returned as
        // is.
        TowerBase tower = SwitchTower(id, pos);
        towerList.Add(tower);
        return tower;
    }

    public void SellAllTower()
    {
        List<TowerBase> list = new List<TowerBase>(towerList);
        list.ForEach(t =>
        {
            if (t.ID != heroTowerId)
            {
                t.Sell();
            }
        });
    }

    public TowerBase CreateHero(Vector3 pos)
    {
        return CreateTower(pos, heroTowerId);
    }

    public HeroTower GetHeroTower()
    {
        // Keeps the last tower with id 14 in the list. The result is null if there is none or if
        // it is not a HeroTower.
        HeroTower tower = null;
        TowerManager.Instance.TowerList.ForEach(t =>
        {
            if (t.ID == heroTowerId)
            {
                tower = t as HeroTower;
            }
        });
        return tower;
    }

    public int GetTowerCost(TowerEunm tEunm)
    {
        int id = (int)tEunm;
        TowerConfig config = DataManager.Instance.GetTowerConfig(id);
        int cont = TowerCountOfType((TowerEunm)config.Towertype);
        // Example: Cost 100, Excountcost 20 and three towers of that type already built gives 160.
        // The count is by configured tower type, so ids sharing a type share the price growth.
        return config.Cost + cont * config.Excountcost;
    }

    private int TowerCountOfType(TowerEunm type)
    {
        int count = 0;
        towerList.ForEach(t =>
        {
            if (t.Type == type)
            {
                count++;
            }
        });
        return count;
    }

    /// <summary>
    /// Ids 1 to 14 map to concrete classes; several of them derive from LurkerTower or
    /// DropSpineTower.
    /// </summary>
    private TowerBase SwitchTower(int id, Vector3 pos)
    {
        switch (id)
        {
            case 7:
                return new DropSpineTower(id, pos);
            case 1:
                return new LurkerTower(id, pos);
            case 10:
                return new TrackTower(id, pos);
            case 2:
                return new IceBoxTower(id, pos);
            case 6:
                return new LurkerFireTower(id, pos);
            case 5:
                return new GunPowerDrugTower(id, pos);
            case 13:
                return new PushDropTower(id, pos);
            case 3:
                return new StoneWallTower(id, pos);
            case 8:
                return new AirDefenseTower(id, pos);
            case 11:
                return new RollingStoneTower(id, pos);
            case 4:
                return new SpringTower(id, pos);
            case 9:
                return new BoomTower(id, pos);
            case 12:
                return new FireTower(id, pos);
            case 14:
                return new HeroTower(id, pos);
            default:
                Debug.LogError("TowerEunm Error:" + id);
                return null;
        }
    }

    public void DestroyTower(TowerBase tower)
    {
        tower.Destroy();
        towerList.Remove(tower);
    }

    public void ReleaseTowerList()
    {
        // The copy lets DestroyTower remove entries while the loop runs.
        new List<TowerBase>(towerList).ForEach(t => {
            DestroyTower(t);
        });
        towerList.Clear();
    }
}
