// Stands in for the Cyritec ad SDK bridge: the rewarded video "plays" at once and reports back to ADsUI.
using UnityEngine;

public class CyritecInterface
{
    static CyritecInterface sInstance;

    public static CyritecInterface GetInstance() { return sInstance ?? (sInstance = new CyritecInterface()); }

    public void ShowMovie(int type)
    {
        Debug.Log("Ad played: " + type);
        ADsUI.Instance.AdsRewardBack(type);
    }
}
