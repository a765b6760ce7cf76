/*
 * Keeps one lazily created logic instance. Open has PanelManager build the view and bind this
 * instance to it. Awake, run from the view's Start, fills the four labels from PlayerData and
 * LevelManager and wires the two buttons. Each button closes the panel before calling
 * GameContraller: PreGameStart to play again, BackToLogin(false) for login.
 */
using System;
using UnityEngine;

/// <summary>
/// Game-over screen: the wave reached, time played, kills and coins of this game; play again or
/// back to login (the game is already saved and released).
/// </summary>
public class GameOverUI : UILogicBase
{
    private static GameOverUI _instance;
    public static GameOverUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameOverUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.GameOverUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        PlayerData data = PlayerData.Instance;
        // Measured when the panel wakes, from PlayerData's start mark to now.
        TimeSpan played = DateTime.Now - data.StartTimeMark;
        SetText("Level", LevelManager.Instance.Level.ToString());
        // TotalHours lets the hours pass 24, so 26 h 5 min 3 s shows 26:05:03.
        SetText("Time", string.Format("{0:D2}:{1:D2}:{2:D2}", (int)played.TotalHours, played.Minutes, played.Seconds));
        SetText("Kill", data.KillEnemyMark.ToString());
        SetText("Coin", data.GetCoinMark.ToString());
        mono.AddClick(transform.Find("AgainBtn").gameObject, OnClickAgain);
        mono.AddClick(transform.Find("LoginBtn").gameObject, OnClickLogin);
    }

    void SetText(string path, string text)
    {
        transform.Find(path).GetComponent<UILabel>().text = text;
    }

    void OnClickAgain(GameObject go)
    {
        CloseUI();
        GameContraller.Instance.PreGameStart();
    }

    void OnClickLogin(GameObject go)
    {
        CloseUI();
        GameContraller.Instance.BackToLogin(false);
    }
}
