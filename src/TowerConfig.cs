/// <summary>
/// One row of TowerConfig.json. Buildtype is a TowerBuildType, Towertype a TowerEunm,
/// Atktargetmovetype a MoveType (Max hits both); Maxcd is in milliseconds.
/// </summary>
public class TowerConfig
{
    public int Id;
    public string Name;
    public string Desc;
    public int Atk;
    public string Modelname;
    public int Buildtype;
    public int Towertype;
    public int Exlevelatk;
    public int Maxcd;
    public int Cost;
    public int Bulletid;
    public int Atktargetmovetype;
    public int Exlevelcost;
    public int Excountcost;
}
