using System;
using UnityEngine;

/// <summary>
/// Opens panels: the view named after the EUILogicType is instantiated under "UIRoot" (tips under
/// "UIRoot/TipLayer"), named after the type, and bound to the logic singleton of that name.
/// </summary>
public class PanelManager
{
    private static PanelManager _instance;
    public static PanelManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PanelManager();
            }
            return _instance;
        }
    }

    private GameObject root;
    private GameObject tipLayer;

    public void CreatePanel(EUILogicType type)
    {
        Create(type, GetRoot().transform);
    }

    public void CreateTipPanel(EUILogicType type, object param = null)
    {
        GetRoot();
        Create(type, tipLayer.transform);
    }

    private GameObject GetRoot()
    {
        // Made on first use and again when the scene was cleared.
        if (root == null)
        {
            root = new GameObject("UIRoot");
            UnityEngine.Object.DontDestroyOnLoad(root);
        }
        if (tipLayer == null)
        {
            tipLayer = new GameObject("TipLayer");
            tipLayer.transform.parent = root.transform;
        }
        return root;
    }

    private void Create(EUILogicType type, Transform parent)
    {
        string name = type.ToString();
        GameObject go = null;
        Singleton<ResourceManager>.Instance.CreateResource(name, (int resId, object param) =>
        {
            go = UnityEngine.Object.Instantiate((GameObject)param);
        });
        if (go == null)
        {
            return;
        }
        go.name = name;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Every panel class keeps its logic in a static Instance property.
        UILogicBase logic = (UILogicBase)Type.GetType(name).GetProperty("Instance").GetValue(null, null);
        logic.panel = go;
        go.AddComponent<UIMonoBehaviourBase>().logic = logic;
    }
}
