/*
 * Tower that behaves as its drop-spine base but with its spawn point set to (0, -50, 0).
 */
using UnityEngine;

public class TrackTower : DropSpineTower
{
    public TrackTower(int id, Vector3 pos) : base(id, pos)
    {
        SpawnPoint = new Vector3(0f, -50f, 0);
    }
}
