using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events by id; DispatchEvent calls every handler registered for the id.
/// </summary>
public class GameEventMgr
{
    private Dictionary<int, List<Action<object>>> eventDic = new Dictionary<int, List<Action<object>>>();

    public void RegisterEvent(int id, Action<object> handler)
    {
        List<Action<object>> list;
        if (!eventDic.TryGetValue(id, out list))
        {
            list = new List<Action<object>>();
            eventDic.Add(id, list);
        }
        list.Add(handler);
    }

    public void UnRegisterEvent(int id, Action<object> handler)
    {
        List<Action<object>> list;
        if (eventDic.TryGetValue(id, out list))
        {
            list.Remove(handler);
        }
    }

    public void DispatchEvent(int id, object param = null)
    {
        List<Action<object>> list;
        if (!eventDic.TryGetValue(id, out list))
        {
            return;
        }
        // A copy, so handlers may register and unregister.
        foreach (Action<object> handler in list.ToArray())
        {
            handler(param);
        }
    }
}
