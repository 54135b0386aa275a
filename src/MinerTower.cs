/*
 * Adds mining output to PlayerState's money each time a countdown runs out, but only while current
 * power covers the needed power.
 */
using UnityEngine;

public class MinerTower : MonoBehaviour {

    public int Y_MineProductionPerSeconde;
    public float Y_TimeBeteewnWave;
    float Y_TimeToNextWave;


    public string Y_PlayerTag;
    public string Y_EnemeyTag;

    // Use this for initialization
    void Start () {

        Y_TimeToNextWave = 1f;
    }
	
	// Update is called once per frame
	void Update () {

        Y_TimeToNextWave -= Time.deltaTime;

        if (Y_TimeToNextWave <= 0)
        {
            MoneyPlus();
        }
    }

    void MoneyPlus()
    {
        if (PlayerState.Y_CurrentPower - PlayerState.Y_NeedPower >= 0)
        {
            PlayerState.CurrentMoneyToWin += Y_MineProductionPerSeconde;

            // Y_TimeBeteewnWave acts as a rate: a value of 2 resets the countdown to 0.5 seconds.
            // When power is short the countdown stays at or below zero, so the check repeats every
            // frame.
            Y_TimeToNextWave = 1f / Y_TimeBeteewnWave;
        }
        else
        {
            return;
        }
    }

    void DestroyTower()
    {
        Destroy(gameObject, 0.5f);
    }
}
