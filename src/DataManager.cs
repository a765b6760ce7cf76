using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The tower, monster and wave tables from Resources, read once (by Load or the first lookup) and
/// looked up by id; an unknown id gives null.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    private Dictionary<int, TowerConfig> towers;
    private Dictionary<int, MonsterConfig> monsters;
    private Dictionary<int, LevelConfig> levels;

    public void Load()
    {
        if (towers != null)
            return;
        monsters = Read<MonsterConfig>("MonsterConfig", c => c.Id);
        levels = Read<LevelConfig>("LevelConfig", c => c.Id);
        towers = Read<TowerConfig>("TowerConfig", c => c.Id);
    }

    private static Dictionary<int, T> Read<T>(string name, Func<T, int> key)
    {
        var dic = new Dictionary<int, T>();
        TextAsset text = Resources.Load(name) as TextAsset;
        JsonMapper.ToObject<List<T>>(text.text).ForEach(c => dic[key(c)] = c);
        return dic;
    }

    private T Get<T>(Dictionary<int, T> dic, int id) where T : class
    {
        T config;
        return dic.TryGetValue(id, out config) ? config : null;
    }

    public TowerConfig GetTowerConfig(int id)
    {
        Load();
        return Get(towers, id);
    }

    public MonsterConfig GetMonsterConfig(int id)
    {
        Load();
        return Get(monsters, id);
    }

    public LevelConfig GetLevelConfig(int id)
    {
        Load();
        return Get(levels, id);
    }
}
