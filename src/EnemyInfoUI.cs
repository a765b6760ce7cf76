/*
 * Shows an info panel for one enemy while the game is paused. Open stores the enemy id and sprite
 * name before creating the panel, and Awake then pauses the game and fills the panel in from those
 * fields. Clicking the mask closes the panel and resumes play.
 */
using UnityEngine;
using StarEngine;

public class EnemyInfoUI : UILogicBase
{

	private static EnemyInfoUI _instance;
	public static EnemyInfoUI Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new EnemyInfoUI();
			}
			return _instance;
		}
	}

	string spriteName;
	int enemyId;

	public void Open(int id, string spriteName)
	{
		this.spriteName = spriteName;
		this.enemyId = id;
		PanelManager.Instance.CreatePanel(EUILogicType.EnemyInfoUI);

	}

	public override void Awake(UIMonoBehaviourBase uibase)
	{
		base.Awake(uibase);
		GameContraller.Instance.PauseGame();
		InitUI();
	}

	void InitUI()
	{
		GameObject btnClose = transform.Find("Mask").gameObject;
		mono.AddClick(btnClose, (GameObject obj) =>
		{
			CloseUI();
		});
		SetBooks();

	}

	void SetBooks()
	{
		UISprite icon = null;
		// Sprite names starting with "evil" go in Icon1 and all others in Icon2; only the chosen
		// slot is activated, so the other one keeps its prefab state.
		if (spriteName.StartsWith("evil"))
		{
			icon = transform.Find("Info/Icon1").GetComponent<UISprite>();
		}
		else
		{
			icon = transform.Find("Info/Icon2").GetComponent<UISprite>();
		}
		icon.spriteName = spriteName;
		icon.gameObject.SetActive(true);
		UILabel des = transform.Find("Info/DesBK/Label").GetComponent<UILabel>();
		MonsterConfig conf = Singleton<DataManager>.Instance.GetMonsterConfig(enemyId);
		string desTxt = "[u]" + conf.Name + ":[/u] " + conf.Desc;
		des.text = desTxt;

	}

	public override void CloseUI()
	{
		GameContraller.Instance.GoOnGame();
		base.CloseUI();
	}
}
