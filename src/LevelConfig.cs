using System.Collections.Generic;

/// <summary>
/// One wave of LevelConfig.json: Numlist[i] enemies of monster id Idlist[i].
/// </summary>
public class LevelConfig
{
    public int Id;
    public List<int> Idlist;
    public List<int> Numlist;
}
