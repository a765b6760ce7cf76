using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads resources by name with Resources.Load, caches them and counts their users.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    private class Res
    {
        public int id;
        public UnityEngine.Object asset;
        public int count;
    }

    private Dictionary<string, Res> resDic = new Dictionary<string, Res>();

    /// <summary>
    /// Loads (or takes from the cache) and calls back at once with the resource id and the asset.
    /// A missing resource is logged and the callback is not called.
    /// </summary>
    public void CreateResource(string name, Action<int, object> callback)
    {
        Res res;
        if (!resDic.TryGetValue(name, out res))
        {
            UnityEngine.Object asset = Resources.Load(name);
            if (asset == null)
            {
                Debug.LogError("ResourceManager: no resource " + name);
                return;
            }
            res = new Res { id = resDic.Count + 1, asset = asset };
            resDic.Add(name, res);
        }
        res.count++;
        if (callback != null)
        {
            callback(res.id, res.asset);
        }
    }

    public UnityEngine.Object GetResource(string name)
    {
        Res res;
        return resDic.TryGetValue(name, out res) ? res.asset : null;
    }

    public void ReleaseResource(string name)
    {
        Res res;
        if (resDic.TryGetValue(name, out res) && res.count > 0)
        {
            res.count--;
        }
    }
}
