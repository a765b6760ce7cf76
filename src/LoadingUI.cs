/*
 * Loading panel whose progress bar starts at 0 and follows Event_LoadingProgressbar events until
 * Destroy unregisters the handler.
 */
using UnityEngine;

public class LoadingUI : UILogicBase
{

	private static LoadingUI _instance;

	public static LoadingUI Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new LoadingUI();
			}
			return _instance;
		}
	}
	
	private UISlider progressbar;
	public override void Awake(UIMonoBehaviourBase uibase) 
	{
        base.Awake(uibase);
		progressbar = transform.Find ("BottomAnchor/ProgressBar").gameObject.GetComponent<UISlider>();
		progressbar.value = 0f;

		Singleton<GameEventMgr>.Instance.RegisterEvent(GlobalVariable.Event_LoadingProgressbar,UpdateProgressbar);
	}

	private void UpdateProgressbar(object param)
	{
		// The event parameter must be a boxed float; unboxing any other type throws
		// InvalidCastException.
		progressbar.value = (float)param;
	}


	public override void Destroy ()
	{
		// A new delegate for the same method on the same instance compares equal, so this removes
		// the one registered in Awake.
		Singleton<GameEventMgr>.Instance.UnRegisterEvent(GlobalVariable.Event_LoadingProgressbar,UpdateProgressbar);
	}




}
