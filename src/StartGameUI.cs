/*
 * Start screen logic behind one lazily created instance: Open has PanelManager build the panel,
 * and StartGame fades the whole panel out and then closes it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 开始UI
/// </summary>
public class StartGameUI : UILogicBase
{
    private static StartGameUI _instance;
    public static StartGameUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StartGameUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.StartGameUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        
    }

    private void StartGame(GameObject obj)
    {
        TweenAlpha ta = this.gameObject.GetComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;
        ta.ResetToBeginning();
        ta.PlayForward();

        // The one-second delay gives the 1-to-0 alpha fade time to play before CloseUI removes the
        // panel.
        Singleton<TimerManager>.Instance.Schedule(1f, (timer) =>
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            CloseUI();
        }, true);
    }
}
