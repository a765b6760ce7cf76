/// <summary>
/// One row of MonsterConfig.json. Speed is in thousandths of a unit per second, Scale in
/// thousandths; Isboss and Isfly are 1 or 0.
/// </summary>
public class MonsterConfig
{
    public int Id;
    public string Name;
    public string Desc;
    public string Modelname;
    public int Maxhp;
    public int Speed;
    public int Isboss;
    public int Isfly;
    public int Scale;
    public int Hpgridnum;
}
