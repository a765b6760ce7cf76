/*
 * Shared battle constants; DeltaTime scales the fixed step by timeScale, so per-tick timers follow
 * game speed.
 */
using UnityEngine;

public static class BattleFunction
{
    public static float DeltaTime { get { return Time.fixedDeltaTime * Time.timeScale; } }
    public static float MaxLevelCount { get { return 100f; } }
    public static float VerticalCollisionCheck { get { return 80f; } }
}
