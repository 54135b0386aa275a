/*
 * Holds one level's mission count and per-mission goal arrays, each indexed by mission number.
 */
using UnityEngine;

[System.Serializable]
public class MissionManager {

    public int MissionCount;

    // tensions Recheard to win
    public float[] TimeReachedToWin;
    public int[] DestroyTankReachedToWin;
    public int[] MoneyReachedToWin;
    public int[] WaveReachedToWin;
}
