/*
 * Runs the pause menu. Opening it pauses the game, and every exit path (close, restart, main menu,
 * quit) goes through CloseUI, which resumes it. InitUI binds the five buttons, seeds the Music and
 * Sound PlayerPrefs to "1" on first use, and sets each label from its stored value. The music and
 * sound handlers flip the stored string between "0" and "1", push the change to AudioTools, and
 * refresh the label.
 */
using UnityEngine;
using StarEngine;

public class GamePauseUI : UILogicBase
{

	private static GamePauseUI _instance;
	public static GamePauseUI Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GamePauseUI();
			}
			return _instance;
		}
	}
	string guanbi = "关闭";
	string kaiqi = "开启";

	public void Open()
	{
		PanelManager.Instance.CreatePanel(EUILogicType.GamePauseUI);
	}


	public override void Awake(UIMonoBehaviourBase uibase)
	{
		base.Awake(uibase);
		GameContraller.Instance.PauseGame();
		InitUI();
	}

	void InitUI()
	{
		Transform trInfo = transform.Find("Info");
		GameObject btnGo = trInfo.Find("Close").gameObject;
		mono.AddClick(btnGo, Close);

		btnGo = trInfo.Find("ReGame").gameObject;
		mono.AddClick(btnGo, OnClickReGame);

		btnGo = trInfo.Find("Main").gameObject;
		mono.AddClick(btnGo, BackToMain);

		btnGo = trInfo.Find("Music").gameObject;
		mono.AddClick(btnGo, musicSet);

		btnGo = trInfo.Find("Sound").gameObject;
		mono.AddClick(btnGo, soundSet);

		// The Music key stands in for both keys, since both are first written together here.
		if (!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetString("Music", "1");
			PlayerPrefs.SetString("Sound", "1");
		}

		// Any stored value other than "0", including the empty string GetString returns for a
		// missing key, shows kaiqi.
		if (PlayerPrefs.GetString("Music") == "0")
		{
			trInfo.Find("Music/Label").GetComponent<UILabel>().text = guanbi;
		}
		else
		{
			trInfo.Find("Music/Label").GetComponent<UILabel>().text = kaiqi;
		}
		if (PlayerPrefs.GetString("Sound") == "0")
		{
			trInfo.Find("Sound/Label").GetComponent<UILabel>().text = guanbi;
		}
		else
		{
			trInfo.Find("Sound/Label").GetComponent<UILabel>().text = kaiqi;
		}
	}

	public void OnClickQuit(GameObject go)
	{
		LoginUI.Instance.Open();
		CloseUI();
	}

	/// <summary>
	/// Resumes before resetting, then closes the panel, whose CloseUI calls GoOnGame once more.
	/// </summary>
	public void OnClickReGame(GameObject go)
	{
		GameContraller.Instance.GoOnGame();
		GameContraller.Instance.ResetGame();
		CloseUI();
	}

	/// <summary>
	/// Closing first means the panel's resume runs before BackToLogin is called.
	/// </summary>
	public void BackToMain(GameObject go)
	{
		CloseUI();
		GameContraller.Instance.BackToLogin(true);
	}

	void musicSet(GameObject obj)
	{
		Transform trInfo = transform.Find("Info");
		// "0" means off, so this branch turns music on; any other value is treated as on and
		// switched off.
		if (PlayerPrefs.GetString("Music") == "0")
		{
			PlayerPrefs.SetString("Music", "1");
			AudioTools.SetMusic(true);
			trInfo.Find("Music/Label").GetComponent<UILabel>().text = kaiqi;
		}
		else
		{
			AudioTools.SetMusic(false);
			PlayerPrefs.SetString("Music", "0");
			trInfo.Find("Music/Label").GetComponent<UILabel>().text = guanbi;
		}
	}

	void soundSet(GameObject obj)
	{
		Transform trInfo = transform.Find("Info");
		if (PlayerPrefs.GetString("Sound") == "0")
		{
			PlayerPrefs.SetString("Sound", "1");
			AudioTools.BSoundOpen = true;
			trInfo.Find("Sound/Label").GetComponent<UILabel>().text = kaiqi;
		}
		else
		{
			PlayerPrefs.SetString("Sound", "0");
			AudioTools.BSoundOpen = false;
			trInfo.Find("Sound/Label").GetComponent<UILabel>().text = guanbi;
		}
	}

	public void Close(GameObject go = null)
	{
		CloseUI();
	}

	public override void CloseUI()
	{
		base.CloseUI();
		GameContraller.Instance.GoOnGame();
	}


}
