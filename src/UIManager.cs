/*
 * Drives five HUD counters (power, destroyed tanks, waves, timer and money) by easing displayed
 * values toward the live numbers in PlayerState and updating each counter's text, fill bar and
 * color. Start reads the starting and target values and empties every bar. Update then launches
 * the UpDateUI coroutine and runs the win check. Within one coroutine run the sections go in a
 * fixed order, each with short waits, so a later section moves only after the earlier ones have
 * caught up. The win is judged on these eased values, so it fires only once the bars have reached
 * their targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Both colors are the ends of Color.Lerp: power bars move toward ZeroAmount as they fill,
    /// while the other bars move toward FullAmount.
    /// </summary>
    [Header("UI Color States")]
    public Color FullAmount;
    public Color ZeroAmount;
    [Header("Text")]
    public Text Y_MoneyText;
    public Text Y_PowerText;
    public Text Y_WaveText;
    public Text Y_TankDestroyedText;
    public Text Y_TimerText;
    [Header("Image")]
    public Image Y_MoneyAmountImage;
    public Image Y_PowerAmountImage;
    public Image Y_TankCountDestroyedImag;
    public Image Y_WaveAmountImage;
    public Image Y_TimerImage;
    //Declare here
    //Power Declare
    private float CurrentPower;
    private float NeedPower;
    private float PowerAmountEqual;
    //Money Declare
    private float CurrentMoney;
    private float TargetMoney;
    private float MoneyAmountEqual;
    //TankDestroyed Declare
    private float CurrentTankDestroyed;
    private float TargetTankDestroyed;
    private float TankAmountEqual;
    //Wave Declare
    private float CurrentWave;
    private float TargetWave;
    private float WaveAmountEqual;
    //Time Declare
    private float CurrentTime;
    private float TargetTime;
    private float TimeAmountEqual;
    /// <summary>
    /// Latch that makes the win flag in PlayerState get set only once.
    /// </summary>
    private bool GameisWin;

    private void Start()
    {
        //Get Variables Values
        //Power
        CurrentPower = PlayerState.Y_CurrentPower;
        // Starting one below the live value makes the timer loop run at least once, so the text
        // and bar are drawn on the first pass.
        CurrentTime = PlayerState.CurrentTimeToWin - 1f;
        // One below the live value, so the first upward power loop runs once and writes the power
        // text immediately.
        NeedPower = PlayerState.Y_NeedPower - 1;
        //Money
        TargetMoney = PlayerState.MoneyReachedToWin;
        //Time
        TargetTime = PlayerState.TimeReachedToWin;
        //Tank
        TargetTankDestroyed = PlayerState.DestroyTankReachedToWin;
        //Money
        TargetMoney = PlayerState.MoneyReachedToWin;
        // Same one-below start as power, so the tank count animates up to the live value from the
        // start.
        CurrentTankDestroyed = PlayerState.CurrentDestroyTankToWin - 1f;
        //Wave
        TargetWave = PlayerState.CurrentWaveToWin;
        //Set Game(Dynamic) Value
        GameisWin = false;
        //the limit to 0
        Y_MoneyAmountImage.fillAmount = 0f;
        // All bars start empty and fill as the coroutine catches up.
        Y_PowerAmountImage.fillAmount = 0f;
        Y_TankCountDestroyedImag.fillAmount = 0f;
        Y_WaveAmountImage.fillAmount = 0f;
        Y_TimerImage.fillAmount = 0f;
    }

    private void Update()
    {
        // Starts a new run every frame. Each run ends once the displayed values match PlayerState,
        // so runs after that finish at once.
        StartCoroutine(UpDateUI());
        // Compares the displayed, eased values, not PlayerState directly; power takes no part in
        // the win.
        if (CurrentTime >= TargetTime && CurrentTankDestroyed >= TargetTankDestroyed && CurrentMoney >= TargetMoney && CurrentWave >= TargetWave && !GameisWin)
        {
            GameisWin = true;
            PlayerState.GameWin = true;
        }
    }
    //Colling UpDate(System)
    private IEnumerator UpDateUI()
    {
        //Power sections
        while (NeedPower < PlayerState.Y_NeedPower)
        {
            // Power moves one whole unit per 0.1 s, in whichever direction reaches PlayerState,
            // first for the needed amount and then for the current amount.
            NeedPower++;
            Y_PowerText.text = NeedPower.ToString() + "/" + CurrentPower.ToString();
            // Ratio of needed to current power; for example, 3 needed out of 4 gives a fill of
            // 0.75, and the color is 75% of the way toward ZeroAmount.
            PowerAmountEqual = NeedPower / CurrentPower;
            Y_PowerAmountImage.fillAmount = Mathf.Clamp(PowerAmountEqual, 0, 1f);
            // Color.Lerp clamps its factor, so a ratio above 1 just gives ZeroAmount.
            Y_PowerAmountImage.color = Color.Lerp(FullAmount, ZeroAmount, PowerAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        while (NeedPower > PlayerState.Y_NeedPower)
        {
            NeedPower--;
            Y_PowerText.text = NeedPower.ToString() + "/" + CurrentPower.ToString();
            PowerAmountEqual = NeedPower / CurrentPower;
            Y_PowerAmountImage.fillAmount = Mathf.Clamp(PowerAmountEqual, 0, 1f);
            Y_PowerAmountImage.color = Color.Lerp(FullAmount, ZeroAmount, PowerAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        while (CurrentPower < PlayerState.Y_CurrentPower)
        {
            CurrentPower++;
            Y_PowerText.text = NeedPower.ToString() + "/" + CurrentPower.ToString();
            PowerAmountEqual = NeedPower / CurrentPower;
            Y_PowerAmountImage.fillAmount = Mathf.Clamp(PowerAmountEqual, 0, 1f);
            Y_PowerAmountImage.color = Color.Lerp(FullAmount, ZeroAmount, PowerAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        while (CurrentPower > PlayerState.Y_CurrentPower)
        {
            CurrentPower--;
            Y_PowerText.text = NeedPower.ToString() + "/" + CurrentPower.ToString();
            PowerAmountEqual = NeedPower / CurrentPower;
            Y_PowerAmountImage.fillAmount = Mathf.Clamp(PowerAmountEqual, 0, 1f);
            Y_PowerAmountImage.color = Color.Lerp(FullAmount, ZeroAmount, PowerAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        //Tank Destroyed sections
        while (CurrentTankDestroyed < PlayerState.CurrentDestroyTankToWin)
        {
            // Tanks rise by 0.1 every 0.1 s, so one extra kill takes about ten steps, roughly a
            // second. There is no downward loop, so the count only grows.
            CurrentTankDestroyed += 0.1f;
            // Floor keeps the text on whole numbers while the value passes through fractions; 4.7
            // shows as 4.
            Y_TankDestroyedText.text = Mathf.Floor(CurrentTankDestroyed).ToString() + "/" + Mathf.Floor(TargetTankDestroyed).ToString();
            TankAmountEqual = CurrentTankDestroyed / TargetTankDestroyed;
            Y_TankCountDestroyedImag.fillAmount = Mathf.Clamp(TankAmountEqual, 0, 1f);
            Y_TankCountDestroyedImag.color = Color.Lerp(ZeroAmount, FullAmount, TankAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        while (TargetTankDestroyed < PlayerState.DestroyTankReachedToWin)
        {
            // The displayed target also grows toward PlayerState's value, which lowers the ratio
            // as it rises.
            TargetTankDestroyed += 0.1f;
            Y_TankDestroyedText.text = Mathf.Floor(CurrentTankDestroyed).ToString() + "/" + Mathf.Floor(TargetTankDestroyed).ToString();
            TankAmountEqual = CurrentTankDestroyed / TargetTankDestroyed;
            Y_TankCountDestroyedImag.fillAmount = Mathf.Clamp(TankAmountEqual, 0, 1f);
            Y_TankCountDestroyedImag.color = Color.Lerp(ZeroAmount, FullAmount, TankAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        //Wave
        while (CurrentWave< PlayerState.CurrentWaveToWin)
        {
            // Waves animate in 0.1 steps like tanks, and the displayed target starts at the
            // current wave count read in Start.
            CurrentWave += 0.1f;
            Y_WaveText.text = Mathf.Floor(CurrentWave).ToString() + "/" + Mathf.Floor(TargetWave).ToString();
            WaveAmountEqual = CurrentWave / TargetWave;
            Y_WaveAmountImage.fillAmount = Mathf.Clamp(WaveAmountEqual, 0, 1f);
            Y_WaveAmountImage.color = Color.Lerp(ZeroAmount, FullAmount, WaveAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        // Raises the displayed wave target toward the win goal in PlayerState, 0.1 at a time.
        while (TargetWave < PlayerState.WaveReachedToWin)
        {
            TargetWave += 0.1f;
            Y_WaveText.text = Mathf.Floor(CurrentWave).ToString() + "/" + Mathf.Floor(TargetWave).ToString();
            WaveAmountEqual = CurrentWave / TargetWave;
            Y_WaveAmountImage.fillAmount = Mathf.Clamp(WaveAmountEqual, 0, 1f);
            Y_WaveAmountImage.color = Color.Lerp(ZeroAmount, FullAmount, WaveAmountEqual);
            yield return new WaitForSeconds(0.1f);
        }
        //Timer
        while(CurrentTime < PlayerState.CurrentTimeToWin)
        {
            // Unlike the other counters, the time jumps straight to the live value, so this loop
            // makes a single pass per run.
            CurrentTime = PlayerState.CurrentTimeToWin;
            // Shows minutes and seconds with hundredths; for example, 125.5 s gives minutes
            // Floor(2.09) = 2, shown as 02, and seconds 5.5, shown as 05.50, so the text is
            // 02:05.50.
            Y_TimerText.text = Mathf.Floor(CurrentTime / 60).ToString("00") + ":" + (CurrentTime % 60).ToString("00.00");
            TimeAmountEqual = CurrentTime / TargetTime;
            Y_TimerImage.fillAmount = Mathf.Clamp(TimeAmountEqual, 0, 1f);
            Y_TimerImage.color = Color.Lerp(ZeroAmount, FullAmount, TimeAmountEqual);
            yield return new WaitForSeconds(0.01f);
        }
        while (TargetTime < PlayerState.TimeReachedToWin)
        {
            // The displayed time target grows one second per 0.05 s until it reaches PlayerState's
            // value.
            TargetTime += 1;
            Y_TimerText.text = Mathf.Floor(CurrentTime / 60).ToString("00") + ":" + (CurrentTime % 60).ToString("00.00");
            TimeAmountEqual = CurrentTime / TargetTime;
            Y_TimerImage.fillAmount = Mathf.Clamp(TimeAmountEqual, 0, 1f);
            Y_TimerImage.color = Color.Lerp(ZeroAmount, FullAmount, TimeAmountEqual);
            yield return new WaitForSeconds(0.05f);
        }
        //Money
        while(CurrentMoney < PlayerState.CurrentMoneyToWin)
        {
            // Money steps one unit at a time. A 0.001 s wait is shorter than a frame and so
            // resumes on the next frame, which makes this about one unit per frame.
            CurrentMoney++;
            Y_MoneyText.text = CurrentMoney.ToString() + "/" + TargetMoney.ToString();
            MoneyAmountEqual = CurrentMoney / TargetMoney;
            Y_MoneyAmountImage.fillAmount = Mathf.Clamp(MoneyAmountEqual, 0, 1f);
            Y_MoneyAmountImage.fillAmount = MoneyAmountEqual;
            Y_MoneyAmountImage.color = Color.Lerp(ZeroAmount, FullAmount, MoneyAmountEqual);
            yield return new WaitForSeconds(0.001f);
        }
        while (CurrentMoney > PlayerState.CurrentMoneyToWin)
        {
            CurrentMoney--;
            Y_MoneyText.text = CurrentMoney.ToString() + "/" + TargetMoney.ToString();
            MoneyAmountEqual = CurrentMoney / TargetMoney;
            // Going down, the ratio is clamped before it is used for both the fill and the color.
            MoneyAmountEqual = Mathf.Clamp(MoneyAmountEqual, 0, 1f);
            Y_MoneyAmountImage.fillAmount = MoneyAmountEqual;
            Y_MoneyAmountImage.color = Color.Lerp(ZeroAmount, FullAmount, MoneyAmountEqual);
            yield return new WaitForSeconds(0.001f);
        }
    }
}
