/*
 * Abstract card: the constructor looks up its config by id and spawns the shared card model, and
 * the read-only properties expose that config. Execute spends gold and calls OnUse only when the
 * spend succeeds.
 */
using UnityEngine;

public abstract class CardBase : InstantiateObjBase
{
    CardConfig config;
    public abstract void OnUse();
    string modelName = "Card_modelpkg";

    public CardBase(int id, Vector3 pos)
    {
        config = CardManager.Instance.GetCardConfig(id);
        Instantiate(modelName, pos);
    }
    public int ID { get { return config.ID; } }
    public int CardType { get { return config.CardType; } }
    public string Name { get { return config.Name; } }
    public int Cost { get { return config.Cost; } }
    public float Value { get { return config.Value; } }
    public float Power { get { return config.Power; } }
    public string IconName { get { return config.IconName; } }
    public virtual void Execute()
    {
        // Uses a literal 10 for the gold check rather than reading Cost.
        if (PlayerData.Instance.CostGoldOK(10)) { OnUse(); }
    }
    protected override Transform GetParent()
    {
        return null;
    }
    /// <summary>
    /// ToDestroy recycles the model through CardManager and releases the icon resource; Destroy
    /// deletes the model outright.
    /// </summary>
    public void ToDestroy()
    {
        CardManager.Instance.DestroyCard(this);
        Singleton<ResourceManager>.Instance.ReleaseResource(IconName);
    }
    public void Destroy()
    {
        Object.Destroy(Model);
    }
}
