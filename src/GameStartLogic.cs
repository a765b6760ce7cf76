/*
 * Startup component: shows the loading panel, initialises Language and picks a language type, then
 * after 0.1 seconds asks GameManager to switch to the main logic step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class GameStartLogic : MonoBehaviour
{
	void Start ()
	{
        PanelManager.Instance.CreatePanel(EUILogicType.LoadingUI);

		Language.Init ();

		int type = PlayerPrefs.GetInt(Language.LanguageTag);
        type = 1;
		// Only values 1 to 14 are taken as a language type; anything else falls back to the system
		// language.
		if(type>0&&type<15)
		{
			Language.Type = type;
		}
		else
		{
			string language=Application.systemLanguage.ToString();
			if(language.CompareTo("ChineseSimplified")==0||language.CompareTo("Chinese")==0)
			{
				Language.Type = 1;
			}
			else if(language.CompareTo("ChineseTraditional")==0)
			{
				Language.Type = 2;
			}
			else if(language.CompareTo("Japanese")==0)
			{
				Language.Type = 4;
			}
			else if(language.CompareTo("Korean")==0)
			{
				Language.Type=5;
			}
			else  if(language.CompareTo("English")==0)
			{
				Language.Type=3;
			}
            else
            {
                // Type 3 is the default here; the loop then matches the system language name
                // against Language.lts from index 1 and uses the matching index as the type.
                Language.Type = 3;
                //检测语言
                for (int i = 1; i < Language.lts.Length; i++)
                {
                    if (language.CompareTo(Language.lts[i]) == 0)
                    {
                        Language.Type = i;
                        break;
                    }
                }
               
            }
               
		}

		// The timer disposes itself in its callback, so the switch is requested once.
		Singleton<TimerManager>.Instance.Schedule(0.1f,  delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            Singleton<GameManager>.Instance.RequestChangeLogic ( eLogicStep.Logic_Main ,true);
        },true);
	
		
		
	}
	
	void LoginUICreateBack()
	{
		// Destroy(this) removes only this component, not its GameObject.
		Destroy (this);
	}

}
