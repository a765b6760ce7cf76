/// <summary>
/// Tower ids, as TowerManager.SwitchTower makes them.
/// </summary>
public enum TowerEunm
{
    Lurker = 1,
    IceBox = 2,
    StoneWall = 3,
    Spring = 4,
    GunPowerDrug = 5,
    LurkerFire = 6,
    DropSpine = 7,
    AirDefense = 8,
    Boom = 9,
    Track = 10,
    RollingStone = 11,
    Fire = 12,
    PushDrop = 13,
    Hero = 14,
}
