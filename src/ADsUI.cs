/*
 * Shows a reward-for-video dialog that pauses the game while it is open and resumes it on close.
 * Open stores which reward kind to offer (1 gold, 2 gems) before the panel is created, and the
 * setup reads it to pick the icon and amount. The OK button asks the ad interface to play a video
 * for that kind. AdsRewardBack grants the matching amount and closes the panel.
 */
using UnityEngine;

public class ADsUI : UILogicBase
{
    private static ADsUI _instance;
    /// <summary>
    /// Reward kind shown and requested. It keeps the last value passed to Open; any value other
    /// than 1 or 2 leaves the prefab's icon and label unchanged.
    /// </summary>
    private int typeIndex = 1;

    public ADsUI()
    {
    }

    public static ADsUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADsUI();
            }
            return _instance;
        }
    }

    //1.金币2.钻石
    public void Open(int index = 1)
    {
        // Stored before the panel is created so the panel's setup shows the requested kind.
        typeIndex = index;
        PanelManager.Instance.CreatePanel(EUILogicType.ADsUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        GameContraller.Instance.PauseGame();
        InitUI();
    }

    private void InitUI()
    {
        SwitchShow();
        Transform infoRoot = this.transform.Find("Info");

        GameObject btnGo = infoRoot.Find("Close").gameObject;
        mono.AddClick(btnGo, Close);
        btnGo = infoRoot.Find("OK").gameObject;
        mono.AddClick(btnGo, PlayADs);
    }

    private void SwitchShow()
    {
        Transform infoRoot = this.transform.Find("Info/Rewards");
        UISprite sprite = infoRoot.Find("Sprite").GetComponent<UISprite>();
        UILabel label = infoRoot.Find("Label").GetComponent<UILabel>();

        if (typeIndex == 1)
        {
            sprite.spriteName = "icon_coin";
            label.text = "X 500";
        }
        else if (typeIndex == 2)
        {
            sprite.spriteName = "Gem_icon";
            label.text = "X 50";
        }
    }

    public void PlayADs(GameObject go)
    {
        CyritecInterface ins = CyritecInterface.GetInstance();
        ins.ShowMovie(typeIndex);
    }

    /// <summary>
    /// The amounts match the labels set in SwitchShow. Any other type grants nothing but still
    /// closes the panel.
    /// </summary>
    public void AdsRewardBack(int type)
    {
        if (type == 1)
        {
            PlayerData.Instance.AddGold(500);
        }
        else if (type == 2)
        {
            PlayerData.Instance.AddGem(50);
        }
        CloseUI();
    }

    public void Close(GameObject go = null)
    {
        CloseUI();
    }

    /// <summary>
    /// Close and AdsRewardBack both end here, so the pause from Awake is matched by GoOnGame.
    /// </summary>
    public override void CloseUI()
    {
        base.CloseUI();
        GameContraller.Instance.GoOnGame();
    }

}
