/*
 * Spawns enemy waves one after another. Wave lists per-index enemy prefabs, counts and spawn
 * rates. Each frame, WaveManager publishes the total wave count and the index of the next wave to
 * PlayerState. When no enemy is alive and nothing is spawning, it counts down, then starts
 * SpawnWave, which spawns the current wave's enemies at a fixed rate and advances the index.
 * SpawnEnemey places each tank at the enemy spawn point, aims it at the player base and raises
 * PlayerState's enemy count, which other code must bring back to exactly 0 before the next
 * countdown runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Wave
{
    /// <summary>
    /// The three arrays are read in parallel by index, so the count and rate arrays need at least
    /// as many entries as the prefab array.
    /// </summary>
    public GameObject[] EnemeyPrefabe;
    public int[] EnemeyCount;
    public float[] Enemeyrate;
}

public class WaveManager : MonoBehaviour
{
    public Wave[] Y_Waves;
    private string Y_ThisTag;
    private string Y_otherTag;
    private int Y_WaveIndex;
    private int Y_WaveCurrentIndex;
    private bool Y_IsSpawning;
    public float Y_TimeBetweenWave;
    private float Y_TimeCountDown;
    public Transform Y_PlayerPos;
    public Transform Y_EnemeyPos;
    public GameObject Y_PlayerBase;
    public GameObject Y_EnemeyBase;

    private GameController _gamecontroller;

    void Start()
    {
        // The first wave starts after 4 seconds; later gaps use Y_TimeBetweenWave.
        Y_TimeCountDown = 4;
        Y_WaveCurrentIndex = 0;
        Y_ThisTag = "Enemey";
        Y_otherTag = "Player";
    }

    void Update()
    {
        // Refreshed every frame, so PlayerState always sees the current number of waves and how
        // many have been started.
        Y_WaveIndex = Y_Waves.Length;
        PlayerState.Y_WaveState = Y_WaveIndex;
        PlayerState.CurrentWaveToWin = Y_WaveCurrentIndex;
        // The countdown only runs while no enemies are alive and no wave is spawning, so the gap
        // between waves starts when the last enemy is gone.
        if (PlayerState.Y_EnemeyState == 0.00f && !Y_IsSpawning)
        {
            if (Y_TimeCountDown <= 0.00f)
            {
                StartCoroutine("SpawnWave");
                // The countdown is reset right after starting a wave, and Update still subtracts
                // this frame's deltaTime below.
                Y_TimeCountDown = Y_TimeBetweenWave;
            }
            Y_TimeCountDown -= Time.deltaTime;
        }
    }

    private IEnumerator SpawnWave()
    {
        //Colling Instantiate Prefab scences
        if (Y_WaveCurrentIndex < (Y_WaveIndex))
        {
            // Marks spawning so the countdown in Update stays paused while this wave comes out.
            Y_IsSpawning = true;
            //keep record of waves
            Wave _Wave = Y_Waves[Y_WaveCurrentIndex];
            //Enemey Wave prefab and count
            for (int i = 0; i < _Wave.EnemeyPrefabe.Length; i++)
            {
                //Looping counter
                for (int j = 0; j < _Wave.EnemeyCount[i]; j++)
                {
                    SpawnEnemey(_Wave.EnemeyPrefabe[i]);

                    // The delay between spawns is the inverse of the rate: a rate of 2 gives 0.5
                    // s. A rate of 0 gives an infinite wait, so the wave never completes.
                    yield return new WaitForSeconds(1 / _Wave.Enemeyrate[i]);
                }
            }
            //Add +1 after spawning once
            Y_WaveCurrentIndex++;
            Y_IsSpawning = false;
        }
        else if(Y_WaveCurrentIndex > (Y_WaveIndex))
        {
            // Once every wave has run, later calls spawn nothing, and the index is held no higher
            // than the wave count.
            Y_WaveCurrentIndex = Y_WaveIndex;
        }
    }

    void SpawnEnemey(GameObject TankPrefab)
    {
        //Instantiate Prefab scences
        TankController _tankController;
        // Each tank takes the spawn point's position and rotation.
        GameObject _tank = Instantiate(TankPrefab, Y_EnemeyPos.transform.position, Y_EnemeyPos.transform.rotation);
        _tankController = _tank.GetComponent<TankController>();
        if (_tankController != null)
        {
            // Gives the tank the player base's position and its own and its opponents' tags.
            _tankController.SetTarget(Y_PlayerBase.transform.position, Y_ThisTag, Y_otherTag);
        }
        // Counting each spawn here keeps the countdown in Update paused until every enemy is gone.
        PlayerState.Y_EnemeyState++;
    }
}
