/*
 * Drives the upgrade and sell panel for one selected tower. Open stores the tower and creates the
 * panel; Awake then pauses the game, wires the buttons and moves the panel onto the tower, and all
 * of that reads the stored tower, so Open has to run first. Upgrading, a confirmed sale and a
 * click on the mask all end in Close, which hides the sell box, resumes the game, closes the tower
 * description and closes this UI. Sell first opens a confirmation box; cancelling it only hides
 * that box.
 */
using UnityEngine;

public class TowerInfoUI : UILogicBase
{
    private static TowerInfoUI _instance;

    /// <summary>
    /// Created lazily on first access, and the same instance is reused for every tower.
    /// </summary>
    public static TowerInfoUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TowerInfoUI();
            }

            return _instance;
        }
    }

    //当前的防御塔
    TowerBase currentTower;

    //打开一个防御塔的升级界面
    public void Open(TowerBase tower)
    {
        // Set before CreatePanel because Awake's setup reads currentTower.
        currentTower = tower;
        PanelManager.Instance.CreatePanel(EUILogicType.TowerInfoUI);
        MainUI.Instance.OpenTowerDes(tower);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        InitUI();
        SetLevelUpPanelPos();
    }

    //初始化界面
    private void InitUI()
    {
        GameContraller.Instance.PauseGame();
        GameObject go;
        //初始化升级界面
        go = transform.Find("LevelUpPanel/LevelUpCost").gameObject;
        // The cost is written once when the panel opens and is not refreshed while it stays open.
        go.GetComponent<UILabel>().text = currentTower.GetLevelCost().ToString();
        go = transform.Find("LevelUpPanel/LevelUp").gameObject;
        mono.AddClick(go, OnClickLevelUp);

        //初始化卖出界面
        go = transform.Find("LevelUpPanel/Sell").gameObject;
        mono.AddClick(go, OnClickSell);

        //初始化升级界面的空白处,点击这个地方关闭该界面
        go = transform.Find("LevelPanelMask").gameObject;
        mono.AddClick(go, Close);

        //取消出售界面
        go = transform.Find("EntureSell/cancel").gameObject;
        mono.AddClick(go, OnClickCancelSell);

        //取消出售界面
        go = transform.Find("EntureSell/close").gameObject;
        mono.AddClick(go, OnClickCancelSell);
        ///确定出售防御塔
        go = transform.Find("EntureSell/OK").gameObject;
        mono.AddClick(go, OnClickEntureSell);
    }

    //设置升级面板
    private void SetLevelUpPanelPos()
    {
        Transform levelUpPanel = transform.Find("LevelUpPanel");
        // The tower position is copied as-is into the panel's local position.
        levelUpPanel.localPosition = currentTower.GetPos();
    }

    //点击升级
    public void OnClickLevelUp(GameObject go)
    {
        // A false result only adds a red notice; the panel closes whether or not the upgrade went
        // through.
        if (!currentTower.LevelUpOK())//金币不足，升级失败
        {
            PopWordUI.Instance.Pop("金币不足", Color.red);
        }

        Close();
    }

    //点击出售按钮
    public void OnClickSell(GameObject go)
    {
        //打开确定的框
        transform.Find("EntureSell").gameObject.SetActive(true);
        // The OK button's label shows what the sale will pay.
        transform.Find("EntureSell/OK/Label").GetComponent<UILabel>().text = currentTower.GetSellReward().ToString();
    }

    //确定出售防御塔
    public void OnClickEntureSell(GameObject go)
    {
        //关闭掉确定的框
        transform.Find("EntureSell").gameObject.SetActive(false);
        currentTower.Sell();
        Close();
    }

    //取消出售该塔
    public void OnClickCancelSell(GameObject go)
    {
        // Only the box is hidden; the upgrade panel stays open and the game stays paused.
        transform.Find("EntureSell").gameObject.SetActive(false);
    }

    //关闭升级界面
    private void CancelLevelPanel()
    {
        transform.Find("EntureSell").gameObject.SetActive(false);
        // Balances the PauseGame call made in InitUI.
        GameContraller.Instance.GoOnGame();
    }

    //关闭升级防御塔界面
    public void Close(GameObject go = null)
    {
        // go is optional so this method works both as the mask's click handler and as a direct
        // call.
        CancelLevelPanel();
        MainUI.Instance.CloseTowerDes();
        CloseUI();
    }
}
