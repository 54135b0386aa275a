/*
 * Holds match state in statics so other scripts can read and change it without a reference. Awake
 * resets every value on each scene load, because statics keep their values across reloads. It
 * copies the win targets from GameController and gives a starting bank of 3000 money and 100
 * power. PowerAudio runs each second and plays a sound only when supply crosses demand.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerState : MonoBehaviour
{
    public static float Y_CurrentPower;
    public static float Y_NeedPower;
    public static float Y_EnemeyState;
    public static float Y_WaveState;

    public Fader FaderTo;
    /// <summary>
    /// Remembers whether power was sufficient at the last check, so each sound plays once per
    /// change rather than every second.
    /// </summary>
    private bool Power = true;
    
    public static float TimeReachedToWin;
    public static float DestroyTankReachedToWin;
    public static float MoneyReachedToWin;
    public static float WaveReachedToWin;

    public static float CurrentTimeToWin;
    public static float CurrentDestroyTankToWin;
    public static float CurrentMoneyToWin;
    public static float CurrentWaveToWin;

    public static bool GameOver;
    public static bool GameWin;

    void Awake()
    {
        GameController.CameraCanMove = true;
        GameController.GameIsOver = false;
        GameController.GameIsWin = false;

        MoneyReachedToWin = GameController.MoneyReachedToWin;
        TimeReachedToWin = GameController.TimeReachedToWin;
        DestroyTankReachedToWin = GameController.DestroyTankReachedToWin;
        WaveReachedToWin = GameController.WaveReachedToWin;

        CurrentDestroyTankToWin = 0f;
        Y_NeedPower = 0;
        CurrentTimeToWin = 0f;
        Y_CurrentPower = 100;
        CurrentMoneyToWin = 3000;
        Y_EnemeyState = 0;
        Y_WaveState = 0;
        CurrentWaveToWin = 1;
        GameOver = false;
        GameWin = false;

        Power = true;
        InvokeRepeating("PowerAudio", 1,1);
    }

    void PowerAudio()
    {
        if(Y_CurrentPower >= Y_NeedPower && !Power)
        {
            Power = true;
            FindObjectOfType<AudioManager>().PlaySound("ReturnPowerAudio");
        }else if (Y_CurrentPower < Y_NeedPower && Power)
        {
            Power = false;
            FindObjectOfType<AudioManager>().PlaySound("NoPowerAudio");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Accumulates scaled time, so paused time is not counted toward the time goal.
        CurrentTimeToWin += Time.deltaTime;
    }

 
}
