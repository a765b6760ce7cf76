using UnityEngine;

/// <summary>
/// Owner of an HpBar.
/// </summary>
public interface IHpBarMaster
{
    int GetHpGridNum();
    GameObject GetModel();
    Vector3 GetHpBarPos();
    float GetSize();
}
