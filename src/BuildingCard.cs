/*
 * Card created for card type 1; OnUse has no effect.
 */
using UnityEngine;

public class BuildingCard : CardBase
{
    public BuildingCard(int id, Vector3 pos) : base(id, pos)
    {
    }
    public override void OnUse()
    {
    }
}
