/// <summary>
/// Switches the game's logic steps. The main step loads the tables while the loading panel
/// shows the progress, then opens the login screen and the pop word layer above it.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    private const int LoadSteps = 4;

    public void RequestChangeLogic(eLogicStep step, bool showLoading)
    {
        if (step != eLogicStep.Logic_Main)
        {
            return;
        }
        int done = 0;
        // One step every 0.1 s; the progress reaches 1 on the last.
        Singleton<TimerManager>.Instance.Schedule(0.1f, delegate (Timer timer)
        {
            if (done == 0)
            {
                Singleton<DataManager>.Instance.Load();
            }
            done++;
            Singleton<GameEventMgr>.Instance.DispatchEvent(GlobalVariable.Event_LoadingProgressbar, (float)done / LoadSteps);
            if (done < LoadSteps)
            {
                return;
            }
            Singleton<TimerManager>.Instance.Dispose(timer);
            LoadingUI.Instance.CloseUI();
            LoginUI.Instance.Open();
            PopWordUI.Instance.Open();
        }, true);
    }
}
