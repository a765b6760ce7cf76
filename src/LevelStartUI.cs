/*
 * Shows the wave-start banner when the panel is created. Waves not divisible by 10 get Eff1, a
 * 0.7-second fade-in of the wave label that closes itself after two seconds. Every tenth wave gets
 * Eff2, which plays applause, fades the panel in and shows the bounds of the hundred-wave block.
 * One second later it slides a flag from the start of the track to the wave's place in that block.
 * At three seconds the fade is replayed backwards and at four the panel closes. StartOneTimeScale
 * and EndOneTimeScale bracket the Eff2 sequence.
 */
using UnityEngine;
using StarEngine;

public class LevelStartUI : UILogicBase
{

	private static LevelStartUI _instance;
	public static LevelStartUI Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LevelStartUI();
			}
			return _instance;
		}
	}

	public void Open()
	{
		PanelManager.Instance.CreatePanel(EUILogicType.LevelStartUI);
	}

	public override void Awake(UIMonoBehaviourBase uibase)
	{
		base.Awake(uibase);
		InitUI();
	}

	void InitUI()
	{
		int level = LevelManager.Instance.Level;
		// Waves 10, 20 and 30 take Eff2; waves such as 7 or 15 take Eff1.
		if (level % 10 != 0)
		{
			InitEff1();
		}
		else
		{
			InitEff2();
		}
	}

	void InitEff1()
	{
		var trEff1 = transform.Find("Eff1");
		trEff1.gameObject.SetActive(true);
		var ta = trEff1.GetComponent<TweenAlpha>();
		ta.from = 0;
		ta.to = 1f;
		ta.duration = 0.7f;
		ta.ResetToBeginning();
		ta.PlayForward();
		ta.enabled = true;
		int level = LevelManager.Instance.Level;
		UILabel title = transform.Find("Eff1/Label").GetComponent<UILabel>();
		title.text = "[u]第" + level + "波[/u]";
		Singleton<TimerManager>.Instance.Schedule(2f, (Timer timer) =>
		{
			Singleton<TimerManager>.Instance.Dispose(timer);
			CloseUI();
		}, true);

	}

	void InitEff2()
	{
		AudioTools.PlaySound("applause_soundpkg", 1f, 1f);
		float fixedY = -17f;
		float startX = -271f;
		float endX = 271f;
		int level = LevelManager.Instance.Level;
		int levelInBlock = CommonFunction.GetCurrectYuShu(level, 100);
		// Flag x across the 542-unit track. For example, levelInBlock 30 gives
		// -271 + 542 * 0.3 = -108.4.
		float x = startX + (endX - startX) * (levelInBlock / 100f);
		// Range of the hundred-wave block. Wave 130 gives 101 to 200, and wave 100 gives 1 to 100.
		int lvStart = ((level - 1) / 100) * 100 + 1;
		int lvEnd = ((level - 1) / 100 + 1) * 100;
		GameContraller.Instance.StartOneTimeScale();
		var ta = transform.GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		ta.enabled = true;
		ta.PlayForward();
		var trEff2 = transform.Find("Eff2");
		UILabel title = transform.Find("Eff2/top/Label").GetComponent<UILabel>();
		title.text = "[u]第 " + level + " 波[/u]";
		transform.Find("Eff2/Info/start").GetComponent<UILabel>().text = lvStart.ToString();
		transform.Find("Eff2/Info/end").GetComponent<UILabel>().text = lvEnd.ToString();
		trEff2.gameObject.SetActive(true);
		CommonFunction.Schedule(1f, (t) =>
		{
			var trFlag = trEff2.Find("Info/Flag").gameObject;
			trFlag.SetActive(true);
			var tp = trFlag.GetComponent<TweenPosition>();
			tp.from = new Vector3(startX, fixedY, 0);
			tp.to = new Vector3(x, fixedY, 0);
			tp.ResetToBeginning();
			tp.enabled = true;
			tp.PlayForward();
		});
		CommonFunction.Schedule(3f, (t) =>
		{
			// Swaps the tween's endpoints and replays it, so the panel's alpha runs back toward
			// where the opening fade started.
			float form = ta.from;
			ta.from = ta.to;
			ta.to = form;
			ta.ResetToBeginning();
			ta.enabled = true;
			ta.PlayForward();
		});
		CommonFunction.Schedule(4f, (t) =>
		{
			CloseUI();
			// Time scale is restored only after the panel closes, pairing with the
			// StartOneTimeScale call above.
			GameContraller.Instance.EndOneTimeScale();
		});
	}

	public override void CloseUI()
	{
		base.CloseUI();
	}
}
