/*
 * Attacker that keeps the base behaviour, so only the first target found is hit.
 */
using UnityEngine;

public class OneToOneAtk : AttackerBase
{
    //感应器类型
    public OneToOneAtk(IAttacker attacker,FeelerBase feeler) : base(attacker,feeler)
    { }
}
