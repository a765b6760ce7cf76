using System;
using UnityEngine;

/// <summary>
/// Component PanelManager puts on every panel: wakes the panel's logic in Start (a later frame
/// than CreatePanel), runs UpdateAction every frame, and offers clicks and textures.
/// </summary>
public class UIMonoBehaviourBase : MonoBehaviour
{
    public UILogicBase logic;
    public Action UpdateAction;

    void Start()
    {
        if (logic != null)
        {
            logic.Awake(this);
        }
    }

    void Update()
    {
        if (UpdateAction != null)
        {
            UpdateAction();
        }
    }

    public void AddClick(GameObject go, UIEventListener.VoidDelegate handler)
    {
        UIEventListener.Get(go).onClick = handler;
    }

    public void SetUITexture(UITexture tex, string name)
    {
        Singleton<ResourceManager>.Instance.CreateResource(name, (int resId, object param) =>
        {
            tex.mainTexture = param as Texture;
        });
    }
}
