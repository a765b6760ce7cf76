/*
 * Plain data holder for a unit's id, max hp, speed, attack and model name; all values are set by
 * the constructor and can be changed afterwards.
 */
using UnityEngine;

public class UnitConfig
{
    public UnitConfig(int id, int maxHp, float speed, int atk, string modelName)
    {
        ID = id;
        MaxHp = maxHp;
        Speed = speed;
        Atk = atk;
        ModelName = modelName;
    }

    public int ID
    {
        get;
        set;
    }

    public int MaxHp
    {
        get;
        set;
    }

    public float Speed
    {
        get;
        set;
    }

    public int Atk
    {
        get;
        set;
    }

    public string ModelName
    {
        get;
        set;
    }
}
