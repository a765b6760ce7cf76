/*
 * Modal message panel with two modes: a tip with one OK button, and a confirm with Confirm and
 * Cancel buttons. The open methods store the text, mode and callback on the shared instance before
 * creating the panel. Awake then reads these to fill the label and choose which buttons are
 * active. Each button handler calls CloseUI and then invokes its callback, if one is set.
 */
using UnityEngine;
using System;

public class MessageBoxUI : UILogicBase
{
    private static MessageBoxUI _instance;

    public static MessageBoxUI Instance
    {
        get 
        {
            if (_instance == null)
            {
				_instance = new MessageBoxUI();
            }
            return _instance;
        }
    }

	private EMassageType massageType;
	public enum EMassageType
	{
		Tip,//显示tip
		Confim//显示确认
	}


	public void OpenMassageTip(string tipinfo ,Action back = null)
	{
		tipstr = tipinfo;
		massageType = EMassageType.Tip;

		back_tip = back;
		PanelManager.Instance.CreatePanel(EUILogicType.MessageBoxUI);
	}	
	public void OpenMassageConfim(string tipinfo ,ActionBoolBack back)
	{
		tipstr = tipinfo;
        massageType = EMassageType.Confim;
        back_confim = back;
		
		PanelManager.Instance.CreatePanel(EUILogicType.MessageBoxUI);
	}

	private string tipstr ;
	private Action back_tip ;
    private ActionBoolBack back_confim;
    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);

		transform.Find("infoLabel").gameObject.GetComponent<UILabel>().text = tipstr;

		// Handlers are bound to all three buttons in either mode; only which buttons are active
		// differs.
		if(massageType == EMassageType.Tip)
		{
			transform.Find("ButtonOK").gameObject.SetActive(true);
			transform.Find("ButtonConfim").gameObject.SetActive(false);
			transform.Find("ButtonCancle").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("ButtonOK").gameObject.SetActive(false);
			transform.Find("ButtonConfim").gameObject.SetActive(true);
			transform.Find("ButtonCancle").gameObject.SetActive(true);
		}
		
        mono.AddClick(transform.Find("ButtonOK/Button").gameObject, BtnOKClick);
        mono.AddClick(transform.Find("ButtonConfim/Button").gameObject, BtnConfimClick);
        mono.AddClick(transform.Find("ButtonCancle/Button").gameObject, BtnCancleClick);
    }

    void BtnOKClick(GameObject obj)
    {
        CloseUI();
		if (back_tip != null)
		{
			back_tip ();
		}
    }
    void BtnConfimClick(GameObject obj)
    {
        CloseUI();

        if (back_confim != null)
        {
            // Confirm passes true and Cancel passes false to the same callback, so one
            // ActionBoolBack handles both answers.
            back_confim(true);
        }
    }

	void BtnCancleClick(GameObject obj)
	{
        CloseUI();
        if (back_confim != null)
        {
            back_confim(false);
        }
	}
}
