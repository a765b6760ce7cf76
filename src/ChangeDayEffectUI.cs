/*
 * Shows a timed overlay panel that fades in, fades its "Sprite" child out near the end, and then
 * closes itself. Open stores the duration and fade time on the shared instance, closes any open
 * copy and creates the panel; Awake reads those fields to set up both alpha tweens and a closing
 * timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ChangeDayEffectUI:UILogicBase
{
    private static ChangeDayEffectUI _instance;
    public static ChangeDayEffectUI Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new ChangeDayEffectUI();
            }
            return _instance;
        }
    }



    private float showTime = 1f;
    private float effectTime = 0.25f;
    public void Open(float time, float effecttime1 = 0.25f)
    {
        this.showTime = time;
        // The clamp keeps the later fade-out delay (showTime minus 0.25 or 0.5) at 0.25 or more.
        if (showTime < 0.5f)
            showTime = 0.5f;
        this.effectTime = effecttime1;
        CloseUI();
        PanelManager.Instance.CreatePanel(EUILogicType.ChangeDayEffectUI);
    }
    
    

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);

        TweenAlpha tws = this.gameObject.GetComponent<TweenAlpha>();
        tws.from = 0;
        tws.to = 1;
        tws.duration = effectTime;
        tws.ResetToBeginning();
        tws.PlayForward();

        TweenAlpha t = transform.Find("Sprite").gameObject.GetComponent<TweenAlpha>();
        t.from = 1;
        t.to = 0;
        // The fade-out always ends at showTime: 3 gives a delay of 2.5 plus 0.5, and 1 gives 0.75
        // plus 0.25.
        if( showTime >= 2f )
		{
			t.delay = showTime - 0.5f;
			t.duration = 0.5f;
		}
		else
		{
			t.delay = showTime - 0.25f;
			t.duration = 0.25f;
		}
        t.ResetToBeginning();
        t.PlayForward();

        // The panel closes 0.1 after the fade ends, and the callback disposes its own timer first
        // so it fires once.
        Singleton<TimerManager>.Instance.Schedule( showTime + 0.1f, 
            delegate (Timer timer){
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);

            CloseUI();
            
        },true);


    }
}
