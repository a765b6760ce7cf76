/// <summary>
/// 等待Loading界面
/// </summary>
public class WaitLoadingUI : UILogicBase
{
    private static WaitLoadingUI _instance;
    public static WaitLoadingUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WaitLoadingUI();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Remembers the latest Show or Hide request, so a Hide issued before the panel exists still
    /// takes effect when Awake runs.
    /// </summary>
    private bool bshow = true;
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        bshow = true;
        // An existing panel is reactivated instead of creating a second one.
        if (gameObject != null)
        {
            gameObject.SetActive(true);
            return;
        }
        PanelManager.Instance.CreatePanel(EUILogicType.WaitLoadingUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        // Hide may have been called while the panel was still being created, and here that request
        // is applied.
        if (!bshow)
        {
            gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        bshow = false;
        // Before the panel exists only the flag is recorded.
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(false);
    }
}
