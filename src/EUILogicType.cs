/// <summary>
/// Every panel; the name is both the view's resource name and the logic class name.
/// </summary>
public enum EUILogicType
{
    LoadingUI,
    LoginUI,
    BattleUI,
    MainUI,
    GuideUI,
    LevelStartUI,
    ChangeDayEffectUI,
    TowerInfoUI,
    EnemyInfoUI,
    ZhuanShengUI,
    GamePauseUI,
    GameSetUI,
    StartGameUI,
    ADsUI,
    MessageBoxUI,
    PopWordUI,
    WaitLoadingUI,
    GMUI,
    GameOverUI,
}
