/*
 * Runs the ZhuanSheng panel. Awake pauses the game and fills the panel, and both buttons close it
 * through the CloseUI override, which resumes the game. InitUI shows the summed sell value of all
 * current towers as the reward, strikes through the OK label when PlayerData.CanZhuanSheng is
 * false, and builds a grid of 14 talent slots. Clicking OK checks CanZhuanSheng again: if it is
 * true, ZhuanSheng is called and the panel closes; if not, a red notice appears and the panel
 * stays open.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhuanShengUI : UILogicBase {

    //单例
    private static ZhuanShengUI _instance;
    public static ZhuanShengUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ZhuanShengUI();
            }

            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.ZhuanShengUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        GameContraller.Instance.PauseGame();
        InitUI();
    }

    private void InitUI()
    {
        GameObject go = transform.Find("Panel/Cancel").gameObject;
        mono.AddClick(go, OnClickCancel);

        bool isCan = PlayerData.Instance.CanZhuanSheng;
        if (!isCan)
        {
            UILabel label =
            transform.Find("Panel/OK/Label").GetComponent<UILabel>();
            // [s]…[/s] is NGUI strikethrough markup; the button still takes clicks, and
            // OnClickChongSheng repeats the check.
            label.text = "[s]" + label.text + "[/s]";
        }

        
        //获得重生奖励
        List<TowerBase> lTower = TowerManager.Instance.TowerList;
        int reward = 0;
        // Example: towers that sell for 30 and 50 show 80.
        lTower.ForEach((t) => {
            reward += t.GetSellReward();
        });

        transform.Find("Panel/OK/num").GetComponent<UILabel>().text =
            reward.ToString(); 

        go = transform.Find("Panel/OK").gameObject;
        mono.AddClick(go, OnClickChongSheng);

        CreateBooks();
    }

    //重生
    public void OnClickChongSheng(GameObject go)
    {
        if(!PlayerData.Instance.CanZhuanSheng)
        {
            PopWordUI.Instance.Pop("50波之后才能转生", Color.red);
            return;
        }
        PlayerData.Instance.ZhuanSheng();
        CloseUI();
    }

    public void OnClickCancel(GameObject go)
    {
        CloseUI();
    }

    //创建技能书
    private void CreateBooks()
    {
        GameObject go = transform.Find("Panel/item").gameObject;
        Transform grid = transform.Find("Panel/Grid");
        // The template is activated so its clones start active, and it is hidden again after the
        // loop.
        go.SetActive(true);
        // The loop index 1 to 14 serves as the talent id, the tower config id and the clone's
        // name.
        for (int i = 1; i <= 14 ; i++)
        {
            GameObject clone = GameObject.Instantiate(go);
            //设置父物体
            clone.name = i.ToString();
            clone.transform.parent = grid;
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;

            // A count above 0 shows the icon with "+count" (3 shows +3); otherwise the icon is
            // hidden and the lock is shown. The icon texture is set in both cases.
            int num = PlayerData.Instance.GetTalent(i);
            bool isHave = num > 0;
            string icon = CommonFunction.GetIconPath(Singleton<DataManager>.Instance.GetTowerConfig(i).Modelname);
            GameObject clone_icon = clone.transform.Find("icon").gameObject;

            if(isHave)
            {
                clone_icon.transform.Find("Label").GetComponent<UILabel>().text = "+" + num.ToString();
            }

            mono.SetUITexture(clone_icon.GetComponent<UITexture>(), icon);
            clone_icon.SetActive(isHave);
            //关于锁
            clone.transform.Find("lock").gameObject.SetActive(!isHave); //肯定有的值，显示icon，锁掉lock

        }

        go.SetActive(false);
        // Tells the NGUI grid to lay out its new children on its next update.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public override void CloseUI()
    {
        // The game resumes before the panel closes, balancing the PauseGame call in Awake.
        GameContraller.Instance.GoOnGame();
        base.CloseUI();
    }
}
