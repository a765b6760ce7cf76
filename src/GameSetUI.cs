/*
 * Settings panel that Open creates through PanelManager and Close closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameSetUI : UILogicBase
{
	private static GameSetUI _instance;
	private int openLanguage=1;
	public static GameSetUI Instance
	{
		get 
		{
			if (_instance == null)
			{
                _instance = new GameSetUI();
			}
			return _instance;
		}
	}
	public void Open()
	{
		PanelManager.Instance.CreatePanel(EUILogicType.GameSetUI);
	}

	public override void Awake(UIMonoBehaviourBase uibase)
	{
		base.Awake(uibase);

 

	}

	/// <summary>
	/// Takes a GameObject so it fits the click-handler signature used with AddClick.
	/// </summary>
	void Close(GameObject obj)
	{
		CloseUI();
	}
}
