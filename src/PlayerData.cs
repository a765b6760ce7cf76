/*
 * Singleton holding gold, gems, talent points and per-run statistics, plus the binary save that
 * also stores the level and every tower. Save and Load must keep the same order: guide index,
 * level, gold, gem progress, gems, the tower count with each tower's data, then the talent pairs.
 * Kills add gold and advance a gem counter, and gem counts unlock towers. ZhuanSheng, allowed from
 * level 50, turns levels into talent points and ends the run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class PlayerData
{
	public static readonly PlayerData Instance=new PlayerData();
	public int GuiIndex;
	private string fileName;
	private int zhuanShengLevelLimit;
	/// <summary>
	/// Keys run from 1 to 24. AddTalent draws a random id in 1..Count, so the keys must stay
	/// contiguous from 1.
	/// </summary>
	private Dictionary<int, int> TalentDic;
	private int gold;
    private int Gem;
    private int GemThreshold;
    private int GemIndex;
    private int[] TowerUnlockFactor;
    private PlayerData()
	{
		fileName = "PlayerData";
		zhuanShengLevelLimit = 50;
		TalentDic = new Dictionary<int, int>()
		{

			{1, 0},
			{2, 0},
			{3, 0},
			{4, 0},
			{5, 0},
			{6, 0},
			{7, 0},
			{8, 0},
			{9, 0},
			{10, 0},
			{11, 0},
			{12, 0},
			{13, 0},
			{14, 0},
            {15, 0},
            {16, 0},
            {17, 0},
            {18, 0},
            {19, 0},
            {20, 0},
            {21, 0},
            {22, 0},
            {23, 0},
            {24, 0}
        };
		GemThreshold =10;
		// Gems needed per tower id, indexed by id - 1: id 1 needs 0 and id 5 needs 20.
		TowerUnlockFactor = new int[] { 0, 4, 8, 12, 20, 40, 60, 80, 150, 250, 400, 600, 800 };
		gold = 0;
	}

	#region Save&Load
	public string GetSaveDataPath()
	{
		return FilePath.GetDataFilePath(fileName);
	}
	public void Save()
	{
		var fullpath = FilePath.GetDataFilePath(fileName);
		var fs = new FileStream(fullpath, FileMode.OpenOrCreate);
		var wr = new BinaryWriter(fs);
		try
		{
			wr.Write(GuiIndex);
			SaveLevel(wr);
			SaveProperty(wr);
			SaveTower(wr);
			SaveTalent(wr);
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
		wr.Close();
		fs.Close();
	}
	private void SaveLevel(BinaryWriter w)
	{
		w.Write(LevelManager.Instance.Level);
	}
	private void SaveProperty(BinaryWriter w)
	{
		w.Write(gold);
		w.Write(GemIndex);
		w.Write(Gem);
	}
	private void SaveTower(BinaryWriter w)
	{
		var towerList = TowerManager.Instance.TowerList;
		w.Write(towerList.Count);
		towerList.ForEach(delegate (TowerBase t) {
			t.Save(w);
		});
	}

	private void SaveTalent(BinaryWriter w)
	{
		// Each pair carries its key, and Load assigns by key, so the order doesn't matter as long
		// as the count matches.
		foreach (var key in TalentDic.Keys)
		{
			w.Write(key);
			w.Write(TalentDic[key]);
		}
	}

	public void Load()
	{
		
			var fullpath =FilePath.GetDataFilePath(fileName);
		var fs = new FileStream(fullpath, FileMode.Open, FileAccess.Read);
		var rd = new BinaryReader(fs);
		try
		{
			GuiIndex = rd.ReadInt32();
			LoadLevel(rd);
			LoadProperty(rd);
			LoadTower(rd);
			LoadTalent(rd);
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
		rd.Close();
		fs.Close();
	}
	private void LoadLevel(BinaryReader r)
	{
		var levelIndex = r.ReadInt32();
		LevelManager.Instance.LoadLevel(levelIndex);
	}
	private void LoadProperty(BinaryReader r)
	{
		gold = r.ReadInt32();
		GemIndex = r.ReadInt32();
		Gem = r.ReadInt32();
    }
	private void LoadTower(BinaryReader r)
	{
		var length = r.ReadInt32();
		for (var i = 0; i < length; i++)
		{
			var id = r.ReadInt32();
			// Each tower record is read as three ints (id, grid slot, level), and the slot becomes
			// a position through MainUI.
			var pos = r.ReadInt32();
			var level = r.ReadInt32();

			var worldPos = MainUI.Instance.GetTowerGridPos(pos);
			var tower = TowerManager.Instance.CreateTower(worldPos, id);
			tower.Load(level, pos);
		}
	}

	private void LoadTalent(BinaryReader r)
	{
		// Reads exactly as many pairs as the dictionary holds, which is 24.
		for (var i = 0; i < TalentDic.Count; i++)
		{
			var key = r.ReadInt32();
			var value = r.ReadInt32();
			TalentDic[key] = value;
		}
	}
	#endregion

	#region ZhuanShengOper

	public bool CanZhuanSheng => LevelManager.Instance.Level >= zhuanShengLevelLimit;

    public void ZhuanSheng()
    {
        var Level = LevelManager.Instance.Level;
        // Gives one talent at level 50 plus one for each full 20 levels beyond it: level 89 gives
        // 1 + 39/20 = 2.
        var dropNum = 1 + (Level - zhuanShengLevelLimit) / 20;
        for (var i = 0; i < dropNum; i++) AddTalent();
        TowerManager.Instance.SellAllTower();
        LevelManager.Instance.Level = 0;
        AudioTools.PlaySound("zhuanSheng_soundpkg",1f, 1f);
        // GameOver saves the emptied board at level 0 and releases the session.
        GameContraller.Instance.GameOver();
        ChangeDayEffectUI.Instance.Open(2.5f, 0.25f);
    }

	private int GetTopestTalent()
	{
		var max = TalentDic[1];
		var min = TalentDic[1];
		foreach (var value in TalentDic.Values)
		{
			if (value > max) max = value;
			if (value < min) min = value;
		}
		// Returns -1 when every talent is equal, which lets any talent be raised.
		return max == min ? -1 : max;
    }

	private void AddTalent()
	{
		var arrLength = TalentDic.Count;
		var randomResult = UnityEngine.Random.Range(1, arrLength + 1);
		var maxTalent = GetTopestTalent();

		// Only a talent below the current maximum is raised, unless all are equal, so points
		// spread evenly. With values {2, 1, 1, ...}, only the 1s can rise, and a draw that hits a
		// maximum retries recursively.
		if ((TalentDic[randomResult] < maxTalent && maxTalent != -1) || maxTalent == -1)
		{
			TalentDic[randomResult]++;
		}
		else
		{
			AddTalent();
		}
	} 

	public int GetTalent(int id)
	{
		return TalentDic[id];
    }
    #endregion
    #region Currency OPer
    public int GetgoldNum()
    {
        return gold;
    }
    public bool CostGoldOK(int num)
    {
        var relut = true;
        // Deducts only when affordable; otherwise gold is unchanged and false is returned.
        if (gold >= num)
            gold -= num;
        else
            relut = false;
        return relut;
    }
    public bool IsGoldOK(int num)
    {
        return gold >= num;
    }

    //@添加击杀奖励
    public void RewardFromEnemy(int v)
    {
        KillEnemyMark++;
        AddGold(v);
        AddGemIndex();
        GetCoinMark += v;
    }
    public void AddGold(int num)
    {
        gold += num;
    }
    public void AddGemIndex()
    {
        GemIndex++;
        // The threshold grows with the last digit of Gem. At 0 gems a gem drops every 10 kills, at
        // 3 gems every 13, and at 10 gems every 10 again.
        if (GemIndex >= GemThreshold + Gem % 10)
        {
            GemIndex = 0;
            MainUI.Instance.CreateGemEff();
            AddGem();
        }
    }
    public void AddGem(int num = 1)
    {
        Gem += num;
        MainUI.Instance.CheckLibLock();
    }
    public int GetGemNum()
    {
        return Gem;
    }
    public int  GetUnlockGemNum(int id)
    {
        var index = id - 1;
        // id is 1-based; ids outside 1..13 throw IndexOutOfRangeException.
        return TowerUnlockFactor[index];
    }
    public int GetTowerUnlockProcess()
    {
        var retInt = 0;
        for (int i = 0; i < TowerUnlockFactor.Length; i++)
        {
            // Counts the thresholds met: with 10 gems the 0, 4 and 8 tiers count, giving 3.
            if (Gem >= TowerUnlockFactor[i])
                retInt++;
        }
        return retInt;
    }
    #endregion

    #region  MarkData @Statistic
    //@统计

    public DateTime StartTimeMark { get; private set; }
    public int KillEnemyMark { get; private set; }

    public int GetCoinMark { get; private set; }
    
    public void ResetMarkData()
    {
        // GameStart calls this to restart the per-run statistics.
        StartTimeMark = DateTime.Now;
        KillEnemyMark = 0;
        GetCoinMark = 0;
    }
    #endregion
}
