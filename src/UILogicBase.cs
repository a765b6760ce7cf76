using UnityEngine;

/// <summary>
/// Logic of a panel, kept as a singleton; bound to its panel when the panel wakes.
/// </summary>
public class UILogicBase
{
    public UIMonoBehaviourBase mono;
    public Transform transform;
    public GameObject gameObject;
    /// <summary>
    /// The panel PanelManager made last for this logic, awake or not yet.
    /// </summary>
    internal GameObject panel;

    public virtual void Awake(UIMonoBehaviourBase uibase)
    {
        mono = uibase;
        gameObject = uibase.gameObject;
        transform = uibase.transform;
    }

    /// <summary>
    /// Destroys the panel (also one not awake yet) and calls Destroy; safe when none is open.
    /// </summary>
    public virtual void CloseUI()
    {
        if (gameObject != null)
        {
            Object.Destroy(gameObject);
        }
        if (panel != null)
        {
            Object.Destroy(panel);
        }
        // A closed panel drives nothing more in the frame before it is destroyed (BattleUI runs
        // the battle loop).
        if (mono != null)
        {
            mono.UpdateAction = null;
        }
        mono = null;
        transform = null;
        gameObject = null;
        panel = null;
        Destroy();
    }

    public virtual void Destroy()
    {
    }
}
