/*
 * Debug panel opened as a tip panel, with a button that shows and hides its inner "UI" group and
 * an item form with two numeric inputs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class GMUI : UILogicBase
{
	private static GMUI _instance;

	public static GMUI Instance
	{
		get 
		{
			if (_instance == null)
			{
                _instance = new GMUI();
			}
			return _instance;
		}
	}
	public void Open()
	{
        PanelManager.Instance.CreateTipPanel(EUILogicType.GMUI);
	}
	
    public override void Awake(UIMonoBehaviourBase uibase)
	{
        base.Awake(uibase);

        // The inner group starts hidden, and only BtnOpenGM reveals it.
        transform.Find("UI").gameObject.SetActive(false);
		mono.AddClick(transform.Find ("BtnOpenGM").gameObject,delegate(GameObject obj) 
		              {
            transform.Find("UI").gameObject.SetActive(true);
		              });
        mono.AddClick(transform.Find("UI/closebtn").gameObject, delegate(GameObject obj)
         {
             transform.Find("UI").gameObject.SetActive(false);
         });
        mono.AddClick(transform.Find("UI/item/Button").gameObject, delegate(GameObject obj)
           {
               // Convert.ToInt32 throws on non-numeric text, so both inputs must hold whole
               // numbers when the button is pressed.
               int num = Convert.ToInt32(transform.Find("UI/item/Input").gameObject.GetComponent<UIInput>().value);
               int time = Convert.ToInt32(transform.Find("UI/item/Input1").gameObject.GetComponent<UIInput>().value);
               if (time == 0)
                   return;
           });
      

	}

	
}
