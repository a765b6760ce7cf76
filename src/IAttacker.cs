using UnityEngine;

/// <summary>
/// Whatever deals damage through an AttackerBase and a FeelerBase: a tower or a bullet.
/// </summary>
public interface IAttacker
{
    TowerBase GetTower();
    void OnAttack();
    Vector3 GetPos();
    MoveType GetTargetMoveType();
}
