/*
 * Keeps inactive GameObjects for reuse, grouped by object name, under one root object that
 * persists across scene loads. Recycle moves an object under that root, files it under its current
 * name and deactivates it. Get takes the first stored object for a name and reactivates it, or
 * returns null so the caller must create one itself. Unity names instantiated copies with a
 * "(Clone)" suffix, so Get appends that suffix to the name it is given to match the keys Recycle
 * stored.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池，用于缓存对象
/// </summary>
public class PoolManager
{
    GameObject parent;
    private PoolManager()
    {
        parent = new GameObject("PoolManager");
        GameObject.DontDestroyOnLoad(parent);
    }

    /// <summary>
    /// Built when the class is first used; the private constructor prevents any other instance.
    /// </summary>
    public static readonly PoolManager Instance = new PoolManager();

    // key:预制体名（资源路径），value:存储这个对象的稀疏对象
    Dictionary<string, List<GameObject>> poolDic = new Dictionary<string, List<GameObject>>();

    public GameObject Get(string name)
    {
        name = name + "(Clone)";
        GameObject ret = null;
        if (poolDic.ContainsKey(name) && poolDic[name].Count > 0)
        {
            ret = poolDic[name][0];
            poolDic[name].Remove(ret);
            // A stored object destroyed elsewhere compares equal to null in Unity; it is still
            // taken off the list, and null is returned so the caller creates a fresh one.
            if (ret == null)
            {
                return ret;
            }
            ret.SetActive(true);
            return ret;
        }

        return ret;
    }

    public void Recycle(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        // Objects with no parent are neither stored nor deactivated.
        if (go.transform.parent == null)
        {
            return;
        }
        go.transform.parent = parent.transform;
 
        string name = go.name;
        if (poolDic.ContainsKey(name))
        {
            poolDic[name].Add(go);
        }
        else // 先创建对象，将对象回收然后进行使用， 先回收在使用
        {
            poolDic.Add(name, new List<GameObject>() { go });
        }
        go.SetActive(false);
    }

}
