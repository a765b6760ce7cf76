/*
 * Static helpers used across the game. They attach an effect prefab under an object once it loads,
 * map model names to icon names, convert the mouse into a centred 750×1334 layout, restart tweens,
 * run one-shot timers, and take a remainder that wraps to the divisor instead of zero.
 */
using System;
using UnityEngine;

public static class CommonFunction 
{
    public static void SetEffect(GameObject go,string nameStr)
    {
        Singleton<ResourceManager>.Instance.CreateResource(nameStr, delegate(int resId, object param)
        {
            // Unity's == also reports a destroyed GameObject as null, so an object removed before
            // this callback runs gets no effect.
            if(go==null)
            {
                return;
            }
            GameObject effectModel = Singleton<ResourceManager>.Instance.GetResource(nameStr) as GameObject;
            var effect = MonoBehaviour.Instantiate(effectModel);
            effect.name = nameStr;
            effect.transform.parent = go.transform;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localRotation = Quaternion.identity;
        });
    }
    public static string GetIconPath(string s)
    {
        if (!s.Contains("modelpkg"))
        {
            Debug.Log("str Dont Contains modelpkg");
        }
        return s.Replace("modelpkg", "iconpkg");
    }

    public static Vector3 GetMousePos()
    {
        // Moves the origin from the bottom-left pixel to the screen centre, then scales so the
        // screen spans 750 by 1334 units. On a 1080×1920 screen, pixel (1080, 1920) becomes (540,
        // 960) and then maps to (375, 667).
        var mousePos = Input.mousePosition+Vector3.left * Screen.width / 2f+Vector3.down * Screen.height / 2f;

        return new Vector3(mousePos.x / Screen.width*750f, mousePos.y / Screen.height *1334f,0f);
    }
    public static Vector3 GetTargetPos()
    {
       // Lifts the target above the finger by a fixed share of the 1334 layout height.
       return (GetMousePos() + Vector3.up * 0.059970014f * 1334f);
    }

    public static void ResetTwenner(UITweener t)
    {
        t.ResetToBeginning();
        t.PlayForward();
        t.enabled = true;
    }

    public static void Schedule(float time, TimerTickCallback callback)
    {
        // The timer is disposed before the callback is invoked, so each call fires once; a null
        // callback still disposes it.
        Singleton<TimerManager>.Instance.Schedule(time, delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer);
            if (callback!=null)
            {
                callback.Invoke(timer);
            }
        }, true);
    }

    public static int GetCurrectYuShu(int num,int round)
    {
        if (round == 0)
        {
            Debug.LogError("round can't = 0");
        }
        // C# % keeps the sign of num and throws DivideByZeroException for round 0, after the log.
        // Positive num maps into 1..round: num 200 with round 100 gives 100, and 201 gives 1.
        var v = (num) % (round);

        return v==0?round:v;
    }
}
