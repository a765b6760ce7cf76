/*
 * Base AI: Execute calls the overridable SwitchAI hook, which does nothing here.
 */
using UnityEngine;

public class AIBase
{
    public AIBase()
    {
    }
    public virtual void Execute()
    {
        SwitchAI();
    }
    protected virtual void SwitchAI()
    { }
}
