/*
 * Keeps one lazily created logic instance. Open has PanelManager build and bind the view, and
 * Awake, run from the view's Start, hooks the two buttons. Each handler closes the panel first,
 * then calls GameContraller: PreGameStart for start, newGame for a new game.
 */
using UnityEngine;

/// <summary>
/// Login screen: start continues the saved game, new game starts over.
/// </summary>
public class LoginUI : UILogicBase
{
    private static LoginUI _instance;
    public static LoginUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoginUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.LoginUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        mono.AddClick(transform.Find("StartBtn").gameObject, OnClickStart);
        mono.AddClick(transform.Find("NewGameBtn").gameObject, OnClickNewGame);
    }

    void OnClickStart(GameObject go)
    {
        CloseUI();
        GameContraller.Instance.PreGameStart();
    }

    void OnClickNewGame(GameObject go)
    {
        CloseUI();
        GameContraller.Instance.newGame();
    }
}
