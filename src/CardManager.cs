/*
 * Singleton holding card configs and live cards. CreateCard reads the config's CardType to choose
 * the card class and records the new card. Only id 1 is configured, and it maps to a building
 * card. DestroyCard recycles the model to the pool and drops the card from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardManager
{
    public static readonly CardManager Instance = new CardManager();
    private Dictionary<int, CardConfig> CardConfigDic;
    private List<CardBase> cardList;
    public CardManager()
    {
        Dictionary<int, CardConfig> newDic = new Dictionary<int, CardConfig>();
        newDic.Add(1, new CardConfig(1, 1, "箭塔卡", 10, 1,0, "tower_1_iconpkg"));

        CardConfigDic = newDic;
        cardList = new List<CardBase>();
    }
    public CardConfig GetCardConfig(int id)
    {
        // This check only logs; an id with no entry still throws KeyNotFoundException on the
        // lookup below.
        if (id > CardConfigDic.Count)
        {
            Debug.Log("config == null id=" + id);
        }
        return CardConfigDic[id];
    }
    public List<CardBase> CardList 
    { get { return cardList; } }
    public CardBase CreateCard(Vector3 pos, int id = 1)
    {
        // The pos argument is overwritten, so every card spawns 1000 units above the origin.
        pos = Vector3.up * 1000;
        int type = GetCardConfig(id).CardType;
        var card = SwitchCard(type,id, pos);
        cardList.Add(card);
        return card;
    }

    private CardBase SwitchCard(int type,int id,Vector3 pos)
    {
        switch (type)
        {
            case 1:
                return new BuildingCard(id, pos);
        }
        Debug.LogError("TowerEunm Error:" + id);
        return null;
    }
    public void DestroyCard(CardBase card)
    {
        PoolManager.Instance.Recycle(card.Model);//回收Unity组件对象
        cardList.Remove(card);
    }
}
