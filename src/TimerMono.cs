using UnityEngine;

/// <summary>
/// Advances TimerManager once a frame; lives on the GameObject TimerManager keeps.
/// </summary>
public class TimerMono : MonoBehaviour
{
    void Update()
    {
        Singleton<TimerManager>.Instance.Tick(Time.deltaTime);
    }
}
