/*
 * Steps a tutorial through three prompts, indexed by PlayerData.Instance.GuiIndex. Each time the
 * panel is created, OnGuideUI pauses the game, shows the text for the current step, activates the
 * Guide child with that step's name and advances the index. Once the index is past the last
 * prompt, it only closes the panel. Clicking a step performs that action on MainUI or the hero
 * tower. Step 1 closes the panel and reopens it two seconds later.
 */
using UnityEngine;
using StarEngine;
using System.Collections.Generic;

public class GuideUI : UILogicBase
{

	private static GuideUI _instance;
	public static GuideUI Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GuideUI();
			}
			return _instance;
		}
	}
	List<string> desList;
	public GuideUI()
	{
		desList = new List<string>();
		desList.Add("选择你的防御塔");
		desList.Add("把它放到格子里边吧");
		desList.Add("按住屏幕，让你的英雄攻击敌人");
	}
	public void Open()
	{
		PanelManager.Instance.CreatePanel(EUILogicType.GuideUI);
	}

	public override void Awake(UIMonoBehaviourBase uibase)
	{
		base.Awake(uibase);
		OnGuideUI();
	}

	void OnGuideUI()
	{
		if (PlayerData.Instance.GuiIndex >= desList.Count)
		{
			CloseUI();
			return;
		}
		if (PlayerData.Instance.GuiIndex == 2)
		{
			mono.UpdateAction += Update;
		}
		GameContraller.Instance.PauseGame();
		// Post-increment: index keeps the step shown now while GuiIndex already points at the next
		// one.
		int index = PlayerData.Instance.GuiIndex++;
		UILabel des = transform.Find("GUI_Board/Label").GetComponent<UILabel>();
		des.text = desList[index];
		GameObject btn = transform.Find("Guide/" + index.ToString()).gameObject;
		mono.AddClick(btn, OnClickGui);
		btn.SetActive(true);

	}

	void InitUI()
	{

	}

	public void OnClickGui(GameObject go)
	{
		go.SetActive(false);
		// Guide children are named by their step number, so the name parses back to the index used
		// in OnGuideUI.
		int index = int.Parse(go.name);
		if (index == 0) //tower
		{
			GameObject btn = MainUI.Instance.transform.Find("TowerLib/GridsPanel/Grids/1").gameObject;
			MainUI.Instance.TowerLibItemOnClick(btn);
			MainUI.Instance.CloseTowerDes();
			OnGuideUI();
		}
		else if (index == 1) //tower grids
		{
			GameObject btn = MainUI.Instance.transform.Find("towerGrids/75").gameObject;
			MainUI.Instance.TowerGridOnClick(btn);
			Singleton<TimerManager>.Instance.Schedule(2f, (Timer timer) =>
			{
				Singleton<TimerManager>.Instance.Dispose(timer);
				Instance.Open();
			}, true);
			CloseUI();
		}
		else if (index == 2) //attack
		{
			mono.UpdateAction -= Update;
			var heroTower = TowerManager.Instance.GetHeroTower();
			heroTower.Attack(Vector3.down);
			CloseUI();
		}
		else
		{
			CloseUI();
		}
	}

	float timer;
	public void Update()
	{
		if (!Input.GetMouseButton(0))
			return;
		// Counts only while the button is held; unscaled time keeps advancing while the game is
		// paused, so half a second of holding fires step 2.
		timer += Time.unscaledDeltaTime;
		if (timer >= 0.5f)
		{
			OnClickGui(transform.Find("Guide/2").gameObject);
		}
	}

	public override void CloseUI()
	{
		GameContraller.Instance.GoOnGame();
		base.CloseUI();
	}

}
