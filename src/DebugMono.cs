/*
 * Every maxCD seconds of battle time, shrinks the Content texture's fill by 0.1 while at least 0.1
 * remains, and restarts its colour tween.
 */
using UnityEngine;

public class DebugMono : MonoBehaviour {
    public GameObject Content;
    UITexture Ctex;
    public float maxCD;
    float CD;
    // Use this for initialization
    void Start () {
        Ctex=Content.GetComponent<UITexture> ();
        CD = maxCD;
    }
    // Update is called once per frame
    void Update () {
        CD -= BattleFunction.DeltaTime;
        if (CD<=0f)
        {
            Test();
        }
    }
    void Test()
    {
        CD = maxCD;
        var w = Ctex.fillAmount;
        // Below 0.1 the fill is left unchanged, so it never goes negative.
        if (w>=0.1f)
        {
            Ctex.fillAmount = w- 0.1f;
        }
        var tc = Content.GetComponent<TweenColor>();
        tc.ResetToBeginning();
        tc.PlayForward();
        tc.enabled = true;
    }
}
