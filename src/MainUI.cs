/*
 * Builds and drives the main battle screen: control buttons, an 11 by 8 grid of tower slots, a
 * strip of 13 tower library items, and the gold, gem and wave labels. Picking a library item
 * stores its id in currentTowerID, checks gold, pauses the game and shows the description and the
 * free slots its build type allows. Clicking a slot creates the tower there if CostGoldOK allows,
 * then closes the selection, which calls GoOnGame. Slot and library objects are named after their
 * numeric ids, and several methods parse those names back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public class MainUI : UILogicBase
{
    private static MainUI _instance;
    UILabelCount labelcount;

    private List<int> enemyPassIdList = new List<int>();
    private int TopestEnemyID = 0;
    private string TopestEnemySpriteName = string.Empty;

    public static MainUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MainUI();
            }
            return _instance;
        }
    }
    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.MainUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        InitUI();
        InitTowerGrids();
        InitTowerLibGrids();
        // After 0.5 seconds, refreshes library costs and locks, the time-scale icon and the labels
        // once.
        CommonFunction.Schedule(0.5f, (t) =>
        {
            CheckLibCost();
            CheckLibLock();
            CheckTimeScaleIcon();
            UpdateGoldAndGem();
        });
    }

    /// <summary>
    /// 11 rows of 8 give slot ids 1 to 88.
    /// </summary>
    const int row = 11;
    const int col = 8;
    void InitUI()
    {
        GameObject tmp = transform.Find("GridBK").gameObject;
        // Clicking the backdrop cancels a selection through CloseSwitchGrid.
        mono.AddClick(tmp, CloseSwitchGrid);
        tmp.SetActive(false);


        tmp = transform.Find("Buttons/ZhuanSheng").gameObject;
        mono.AddClick(tmp, (obj) =>
        {
            ZhuanShengUI.Instance.Open();
        });

        tmp = transform.Find("Buttons/TimeScale").gameObject;
        mono.AddClick(tmp, (obj) =>
            {
                GameContraller.Instance.ChangeTimeScale();
                CheckTimeScaleIcon();
            }
        );

        tmp = transform.Find("Buttons/PauseGame").gameObject;
        mono.AddClick(tmp, (obj) =>
        {
            GamePauseUI.Instance.Open();
        });

        tmp = transform.Find("Buttons/GoldAdd").gameObject;
        mono.AddClick(tmp, (obj) =>
        {
            ADsUI.Instance.Open(1);
        });

        tmp = transform.Find("Buttons/GemAdd").gameObject;
        mono.AddClick(tmp, (obj) =>
         {
             ADsUI.Instance.Open(2);
         });

        tmp = transform.Find("Buttons/NewEnemy").gameObject;
        mono.AddClick(tmp, (obj) =>
         {
             // Opens info for the most recently recorded new enemy. It then stops the pulse tween
             // and resets the scale, since the tween may have left it mid-scale, before hiding the
             // button.
             EnemyInfoUI.Instance.Open(TopestEnemyID, TopestEnemySpriteName);
             TweenScale scale = obj.GetComponent<TweenScale>();
             scale.enabled = false;
             scale.transform.localScale = Vector3.one;
             obj.SetActive(false);
         });


    }

    void CheckTimeScaleIcon()
    {
        var isAsNormalTimeScale = GameContraller.Instance.IsNormalTimeScale;
        // S1 shows at normal speed and S2 otherwise.
        transform.Find("Buttons/TimeScale/S1").gameObject.SetActive(isAsNormalTimeScale);
        transform.Find("Buttons/TimeScale/S2").gameObject.SetActive(!isAsNormalTimeScale); 

    }
    public void CreateGemEff()
    {
        Transform father = transform.Find("Gem_Eff");
        TweenPosition tposition = father.GetComponent<TweenPosition>();
        TweenScale tscale = father.GetComponent<TweenScale>();
        TweenRotation trotate = father.Find("body").GetComponent<TweenRotation>();

        // Resetting all three tweens replays the effect from the start on each call.
        CommonFunction.ResetTwenner(tposition);
        CommonFunction.ResetTwenner(tscale);
        CommonFunction.ResetTwenner(trotate);

        father.gameObject.SetActive(true);

        Singleton<TimerManager>.Instance.Schedule(3, (timer) =>
        {
            Singleton<TimerManager>.Instance.Dispose(timer);
            // The panel may be destroyed before the three seconds pass, and Unity's overloaded
            // null check catches that.
            if(father != null)
            {
                father.gameObject.SetActive(false);
            }
        }, true);

    }


    public void CheckTopistID(int id, string spriteName)
    {
        // Each enemy id raises the button only once; a new id replaces the stored id and sprite.
        if (enemyPassIdList.Contains(id))
            return;
        GameObject go = transform.Find("Buttons/NewEnemy").gameObject;
        go.SetActive(true);
        TweenScale scale = go.GetComponent<TweenScale>();
        scale.enabled = true;
        enemyPassIdList.Add(id);
        TopestEnemyID = id;
        TopestEnemySpriteName = spriteName;
    }
    public override void Destroy()
    {
        base.Destroy();
    }

    public void Update()
    {
        UpdateGoldAndGem();
    }

    #region "塔库存"
    private List<GameObject> towerLibGridList = new List<GameObject>();

    void InitTowerLibGrids()
    {
        GameObject gridTemplate = transform.Find("TowerLib/Item").gameObject;
        // The template is made active so its clones start active, and it is hidden again after the
        // loop.
        gridTemplate.SetActive(true);

        Transform fatherTf = transform.Find("TowerLib/GridsPanel/Grids");
        int num = 14;//这个可以配置
        Vector3 startPos = new Vector3(-306, -583, 0);
        float width = 112;
        // Creates items 1 to 13, since num is exclusive. Item i sits at x = -306 + 112 * (i - 1),
        // so item 13 is at 1038.
        for (int i = 1; i < num; i++)
        {
            GameObject obj = GameObject.Instantiate(gridTemplate);
            // The name is the tower id, which the cost, lock and click handlers read back with
            // int.Parse.
            obj.name = i.ToString();
            obj.transform.parent = fatherTf;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = startPos + Vector3.right * width * (i - 1);
            obj.transform.rotation = Quaternion.identity;
            obj.name = (i).ToString();

            //try to find the tex
            UITexture tex = (obj.transform.Find("content")).GetComponent<UITexture>();
            string path = CommonFunction.GetIconPath(Singleton<DataManager>.Instance.GetTowerConfig(i).Modelname);

            mono.SetUITexture(tex, path);

            mono.AddClick(obj, TowerLibItemOnClick);

            towerLibGridList.Add(obj);
        }

        gridTemplate.SetActive(false);
    }
    public void OpenUIMask()
    {
        transform.Find("Mask").gameObject.SetActive(true);
    }
    public void CloseUIMask()
    {
        transform.Find("Mask").gameObject.SetActive(false);
    }
    public void CheckLibCost()
    {
        towerLibGridList.ForEach((t) =>
        {
            int id = int.Parse(t.name);
            int cost = TowerManager.Instance.GetTowerCost((TowerEunm)id);

            UILabel label = t.transform.Find("cost").GetComponent<UILabel>();
            label.text = cost.ToString();
        });
    }

    public void CheckLibLock()
    {
        int unlcokIndex = PlayerData.Instance.GetTowerUnlockProcess();
        towerLibGridList.ForEach((t) =>
        {
            int id = int.Parse(t.name);
            // Items above the unlock index are locked: with index 5, items 6 to 13 show the lock
            // and their gem price.
            bool islock = (unlcokIndex < id);

            GameObject lockgo = t.transform.Find("lock").gameObject;
            lockgo.SetActive(islock);

            if (islock)
            {
                int gemNum = PlayerData.Instance.GetUnlockGemNum(id);
                lockgo.transform.Find("Frame/Label").GetComponent<UILabel>().text = gemNum.ToString();
            }

            // Cost labels are refreshed for locked and unlocked items alike.
            int cost = TowerManager.Instance.GetTowerCost((TowerEunm)id);

            UILabel label = t.transform.Find("cost").GetComponent<UILabel>();
            label.text = cost.ToString();

        });
    }

    public void UpdateGoldAndGem()
    {
        UILabel goldLabel = transform.Find("TopTips/Gold").GetComponent<UILabel>();
        goldLabel.text = PlayerData.Instance.GetgoldNum().ToString();

        UILabel gemLabel = transform.Find("TopTips/Gem").GetComponent<UILabel>();
        gemLabel.text = PlayerData.Instance.GetGemNum().ToString();

        UILabel levelLabel = transform.Find("TopTips/Level").GetComponent<UILabel>();
        // Shows the current level as a wave number.
        levelLabel.text = "第" + LevelManager.Instance.Level.ToString() + "波";

    }

    private int currentTowerID = -1;
    public void TowerLibItemOnClick(GameObject go)
    {
        // currentTowerID is set even when gold is short, and CreateTower reads it later.
        currentTowerID = int.Parse(go.name);
        int cost = TowerManager.Instance.GetTowerCost((TowerEunm)currentTowerID);
        // IsGoldOK only checks the amount; CreateTower later goes through CostGoldOK.
        if (PlayerData.Instance.IsGoldOK(cost))
        {
            transform.Find("GridBK").gameObject.SetActive(true);
            OpenTowerDes(Singleton<DataManager>.Instance.GetTowerConfig(currentTowerID));
            GameContraller.Instance.PauseGame();
            ShowSwitchGrid();
        }
        else
        {

            // The popup tells the player there is not enough gold.
            PopWordUI.Instance.Pop("金币不足", Color.red);
        }
    }



    #endregion



    #region 点击添加塔
    void InitTowerGrids()
    {
        Vector3 startPos = new Vector3(-314, 458, 0);
        float width = 90;
        float high = 92;

        GameObject gridTemplate = transform.Find("towerGridItem").gameObject;
        gridTemplate.SetActive(true);

        Transform fatherTf = transform.Find("towerGrids");
        for (int i = 1; i <= row; i++)
        {
            for (int j = 1; j <= col; j++)
            {
                GameObject obj = GameObject.Instantiate(gridTemplate);
                obj.transform.parent = fatherTf;
                obj.transform.localScale = Vector3.one;
                obj.transform.rotation = Quaternion.identity;
                // The slot at row i, column j sits at x = -314 + 90 * (j - 1), y = 458 - 92 * (i -
                // 1), so slot 88 (row 11, column 8) is at (316, -462).
                obj.transform.localPosition = startPos + width * (j - 1) * Vector3.right + high * (i - 1) * Vector3.down;
                // Ids run row by row: row 2, column 3 gives 3 + 8 = 11.
                obj.name = (j + (i - 1) * col).ToString();
                mono.AddClick(obj, TowerGridOnClick);

                TowerGridListAdd(obj);
            }
        }

        gridTemplate.SetActive(false);

        // Hides every new slot and the description panel before the loop call below.
        CloseSwitchGrid();
        // The battle loop waits for GameStart's two-second timer, after the delayed load.
        GameContraller.Instance.GameLoopOver();
    }

    public Vector3 GetTowerGridPos(int gridId)
    {
        // Relies on slots being named by id; for an unknown id Find returns null and reading its
        // position throws.
        Transform grid = transform.Find("towerGrids").Find(gridId.ToString());
        return grid.localPosition;
    }

    //点击塔库存
    public void OpenTowerDes(TowerConfig config)
    {
        Transform towerDesTf = transform.Find("TowerDes");
        // The talent is read per tower id and shown after the attack as " + talent".
        int talent = PlayerData.Instance.GetTalent(config.Id);

        //塔名称出来
        UITexture icon = towerDesTf.Find("Frame/Icon/content").GetComponent<UITexture>();
        mono.SetUITexture(icon, CommonFunction.GetIconPath(config.Modelname));

        towerDesTf.Find("Frame/name").GetComponent<UILabel>().text = config.Name;

        // For an unbuilt tower the extra attack is added to the config value; tower 5 with Atk 30
        // at level 45 shows 50.
        int extraAtk = GetExAtkOfOnceTower(config.Id);
        int realAtk = config.Atk + extraAtk;
        string atks = talent > 0 ? realAtk.ToString() + " + " + talent : realAtk.ToString();

        towerDesTf.Find("Frame/atk").GetComponent<UILabel>().text = atks;

        towerDesTf.Find("Frame/des").GetComponent<UILabel>().text = config.Desc;

        // An unbuilt tower shows level 0.
        towerDesTf.Find("Frame/lv").GetComponent<UILabel>().text = "0";

        towerDesTf.gameObject.SetActive(true);
    }

    private int GetExAtkOfOnceTower(int id)
    {
        int extraAtk = 0;
        int single = 10;

        // Integer division means levels 0 to 19 give 0 and level 45 gives 2, so ids 5, 9 and 11
        // gain +20 at level 45.
        int modify = LevelManager.Instance.Level/ 20;

        if (id == 5 ||
            id == 9 ||
            id == 11)
        {
            extraAtk += single * modify;
        }

        return extraAtk;
    }

    //点击塔升级
    public void OpenTowerDes(TowerBase tower)
    {
        Transform towerDesTf = transform.Find("TowerDes");
        int talent = PlayerData.Instance.GetTalent(tower.ID);

        //塔名称出来
        UITexture icon = towerDesTf.Find("Frame/Icon/content").GetComponent<UITexture>();
        mono.SetUITexture(icon, CommonFunction.GetIconPath(tower.config.Modelname));

        towerDesTf.Find("Frame/name").GetComponent<UILabel>().text = tower.config.Name;
        // The base is shown as Atk minus talent, then the talent: Atk 50 with talent 5 reads "45 +
        // 5".
        string atks = talent > 0 ? tower.Atk - talent + " + " + talent : tower.Atk.ToString();
        towerDesTf.Find("Frame/atk").GetComponent<UILabel>().text = atks;

        towerDesTf.Find("Frame/des").GetComponent<UILabel>().text = tower.config.Desc;

        towerDesTf.Find("Frame/lv").GetComponent<UILabel>().text = tower.Level.ToString();

        towerDesTf.gameObject.SetActive(true);
    }

    public void CloseTowerDes()
    {
        transform.Find("TowerDes").gameObject.SetActive(false);
    }




    private class TowerGrid
    {
        public int id;
        /// <summary>
        /// True marks a slot as taken, so ShowSwitchGrid leaves it hidden.
        /// </summary>
        public bool hasTower;
        public GameObject grid;

		public TowerGrid(int id,bool hasTower,GameObject grid)
        {
            this.id = id;
            this.hasTower = hasTower;
            this.grid = grid;
        }
    }
    // 1 --> 88
    List<TowerGrid> gridList = new List<TowerGrid>();

    void TowerGridListAdd(GameObject go)
    {
        int id = int.Parse(go.name);
		// New slots start free, and only GridCloseOrOpen changes hasTower.
		gridList.Add(new TowerGrid(id, false, go));
    }
    public void TowerGridOnClick(GameObject go)
    {
        // CloseSwitchGrid runs even if CreateTower returned early, so a slot click always ends the
        // selection.
        CreateTower(go);
        CloseSwitchGrid();
    }

    void CreateTower(GameObject go)
    {
        int cost = TowerManager.Instance.GetTowerCost((TowerEunm)currentTowerID);
        // If CostGoldOK returns false, no tower is built.
        if (!PlayerData.Instance.CostGoldOK(cost))
            return;

        int id = currentTowerID;
        // The tower goes at the slot's local position and records the slot id parsed from its
        // name.
        var towerBase = TowerManager.Instance.CreateTower(go.transform.localPosition, id);
        int position = int.Parse(go.name);
        towerBase.SetGridId(position);

        // Costs are refreshed after each purchase.
        CheckLibCost();
    }

    public void CreateHero()
    {
        // The hero always takes slot 4, and ids 1 to 4 are never offered by ShowSwitchGrid.
        Transform go = transform.Find("towerGrids/4");
        var towerBase = TowerManager.Instance.CreateHero(go.transform.localPosition);
        int position = int.Parse(go.name);
        towerBase.SetGridId(position);
    }

    /// <summary>
    /// //后期关卡中可能回收某些塔。
    /// </summary>
    public void GridCloseOrOpen(int Gridid, bool WouldClose)
    {
        // Only the slot with a matching id changes: true marks it taken and false frees it.
        gridList.ForEach(g => { g.hasTower = g.id.Equals(Gridid) ? WouldClose : g.hasTower; });
    }

    private void ShowSwitchGrid()
    {
        //根据塔的类型来显示可放的格子
        TowerBuildType type = (TowerBuildType)Singleton<DataManager>.Instance.GetTowerConfig(currentTowerID).Buildtype;

        gridList.ForEach(g =>
        {
            int id = g.id;
            // Slots 1 to 4 are skipped and keep the hidden state set by CloseSwitchGrid.
            if (id <= 4)
            {
                return;
            }

            TowerBuildType gridType = GetTowerBuildType(id);
            // A slot shows when it is free and its row type matches the tower's; Middle towers may
            // also use MidEdge slots.
            g.grid.SetActive(!g.hasTower && gridType == type);

            if (type == TowerBuildType.Middle)
            {
                if (!g.hasTower && gridType == TowerBuildType.MidEdge)
                {
                    g.grid.SetActive(true);
                }
            }
        });
    }
    TowerBuildType GetTowerBuildType(int id)
    {
        TowerBuildType buildType = TowerBuildType.Max;

        int colRemainder = id % col;
        // Rows repeat in threes by rowIndex % 3: 0 is middle, 1 bottom and 2 top. In a middle row,
        // remainders 1 and 0 mark the first and last columns as MidEdge. So id 25 is MidEdge, id
        // 28 is Middle, and id 17 (row index 2) is Top.
        int rowIndex = (id - 1) / col;
        switch (rowIndex % 3)
        {
            case 1:
                buildType = TowerBuildType.Bottom;
                break;
            case 2:
                buildType = TowerBuildType.Top;
                break;
            case 0:
                if (colRemainder == 0 || colRemainder == 1)
                {
                    buildType = TowerBuildType.MidEdge;
                }
                else
                {
                    buildType = TowerBuildType.Middle;
                }
                break;
            default:
                break;
        }

        return buildType;
    }

    /// <summary>
    /// Also resumes the game, which undoes the pause from TowerLibItemOnClick. This also runs at
    /// the end of InitTowerGrids, which stops the loop again.
    /// </summary>
    void CloseSwitchGrid(GameObject go = null)
    {
        gridList.ForEach((g) =>
        {
            g.grid.SetActive(false);
        });

        transform.Find("GridBK").gameObject.SetActive(false);
        CloseTowerDes();
        GameContraller.Instance.GoOnGame();
    }

    public void Release()
    {
        // The lists live on the shared instance and Awake appends to them, so clearing them keeps
        // a reopened panel from holding stale entries.
        gridList.Clear();
        towerLibGridList.Clear();
        CloseUI();
    }
    #endregion


    public void OpenTarget()
    {
        Transform target=transform.Find ("Target/content");

        // The marker's position comes from CommonFunction.GetTargetPos each time it opens.
        target.localPosition = CommonFunction.GetTargetPos();
        target.gameObject.SetActive (true);
    }

    public void CloseTarget()
    {
        Transform target=transform.Find ("Target/content");
        target.gameObject.SetActive (false);
    }

    private TowerBase currentTower;
    public void OpenTowerLevelUpPanel(GameObject go)
    {
        // Compares the clicked object with each tower's body; if none matches, nothing opens.
        TowerManager.Instance.TowerList.ForEach((t) =>
        {
            if (t.GetBody().Equals(go))
            {
                currentTower = t;
                TowerInfoUI.Instance.Open(currentTower);
            }
        });
    }
}
