/*
 * Shows the end-of-match panel once the shared PlayerState flags report a loss or a win, pauses
 * the game, then animates four goal bars from zero up to the player's totals. Update detects the
 * outcome and starts the UpDateUI coroutine once, guarded by GameIsOver, GameIsWin and
 * ScrollStarted. The same ratio of counted value to goal drives each bar's text, fill, colour and
 * check mark. The retry and menu buttons hand the scene change to Fader and restore the time scale
 * that the match end set to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndGame : MonoBehaviour {

    // ______ Y_ our declaretion

    public GameObject EndGamePanel;
    public GameObject BackGround;

    bool ScrollCompleted;
    bool ScrollStarted;

    float CurrentMoney;
    float CurrentWave;
    float CurrentDestroyTank;
    float CurrentTime;

    float AmountMoney;
    float AmountWave;
    float AmountDestroyTank;
    float AmountTime;

    public Text MoneyText;
    public Image MoneyScroll;
    public Image MoneyCheck;

    public Text WaveText;
    public Image WaveScroll;
    public Image WaveCheck;

    public Text TankDestroyText;
    public Image TankDestroyScroll;
    public Image TankDestroyCheck;

    public Text TimeText;
    public Image TimeScroll;
    public Image TimeCheck;

    public Button RetryButton;
    public Button MenuButton;

    public Fader FaderTo;
    public Text EndGameText;

    public Color ZeroColor;
    public Color FullColor;

    bool GameIsOver;
    bool GameIsWin;

    private void OnEnable()
    {
    }
    /// <summary>
    /// Every bar starts empty and unchecked and the background starts invisible, so the count-up in
    /// UpDateUI always animates from zero.
    /// </summary>
    void Start() {
        MoneyScroll.fillAmount = 0;
        WaveScroll.fillAmount = 0;
        TankDestroyScroll.fillAmount = 0;
        TimeScroll.fillAmount = 0;

        ScrollCompleted = false;

        BackGround.GetComponent<CanvasGroup>().alpha = 0;

        MoneyCheck.enabled = false;
        WaveCheck.enabled = false;
        TankDestroyCheck.enabled = false;
        TimeCheck.enabled = false;

        CurrentMoney = 0;
        CurrentWave = 0;
        CurrentDestroyTank = 0;
        CurrentTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Each outcome branch runs only on the first frame its PlayerState flag is seen, because
        // its own flag is set inside it.
        if (PlayerState.GameOver && !GameIsOver) {
            Time.timeScale = 0;
            EndGamePanel.SetActive(true);

            GameIsOver = true;

            EndGameText.text = "Mission Faild";
        }
        else if(PlayerState.GameWin && !GameIsWin)
        {
            Time.timeScale = 0;

            GameIsWin = true;

            EndGamePanel.SetActive(true);
            EndGameText.text = "Mission Completed";
        }

        // Starts the count-up once after either outcome.
        if (GameIsOver || GameIsWin)
        {
            // ScrollStarted stops a second coroutine from starting on later frames while the first
            // is still running.
            if (!ScrollCompleted && !ScrollStarted)
            {
                ScrollStarted = true;
                StartCoroutine(UpDateUI());
            }
        }
    }

    public void ClickRetryButton() {
        FindObjectOfType<AudioManager>().PlaySound("ForwardAudio");
        // The time scale goes back to 1 after the fade starts. Fader advances with scaled delta
        // time, so with a zero scale the fade would never progress.
        FaderTo.FadeTo(SceneManager.GetActiveScene().name);
        Time.timeScale = 1;

        GameController.CameraCanMove = true;
    }

    public void ClickMenuButton()
    {
        FindObjectOfType<AudioManager>().PlaySound("BackButtonAudio");
        FaderTo.FadeTo("Menu");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Fades in the background, then counts the four stats in a fixed order: money, waves, tanks,
    /// time. The waits are in real time, because the match end has set the time scale to zero.
    /// </summary>
    IEnumerator UpDateUI()
    {
        // Alpha rises by 0.1 each real second, so the background takes about ten seconds to fade
        // in before any bar moves.
        while(BackGround.GetComponent<CanvasGroup>().alpha < 1)
        {
            BackGround.GetComponent<CanvasGroup>().alpha += 0.1f;
            yield return new WaitForSecondsRealtime(1);
        }
        while(CurrentMoney < PlayerState.CurrentMoneyToWin)
        {
            // Money counts in steps of 39, so the counter can pass the player's total by up to 38.
            // The ratio is clamped, so the fill never exceeds 1; for example, 507 against a 500
            // goal still gives a full bar.
            CurrentMoney += 39f;
            MoneyText.text = CurrentMoney + "/" + PlayerState.MoneyReachedToWin;
            AmountMoney = CurrentMoney / PlayerState.MoneyReachedToWin;
            AmountMoney = Mathf.Clamp(AmountMoney, 0, 1);
            MoneyScroll.fillAmount = AmountMoney;
            MoneyScroll.color = Color.Lerp(ZeroColor, FullColor, AmountMoney);
            if (CurrentMoney >= PlayerState.MoneyReachedToWin)
            {
                MoneyCheck.enabled = true;
            } else {
                MoneyCheck.enabled = false;
            }

            // A wait this short ends on the next frame, so money advances about one step per
            // frame.
            yield return new WaitForSecondsRealtime(0.0001f);
        }
        while (CurrentWave < PlayerState.CurrentWaveToWin)
        {
            CurrentWave++;
            WaveText.text = CurrentWave + "/" + PlayerState.WaveReachedToWin;
            // CurrentWave is a float, so the ratio is fractional: 3 of 5 waves gives 0.6, which
            // makes the bar 60% full and coloured 60% of the way from ZeroColor to FullColor.
            AmountWave = CurrentWave / PlayerState.WaveReachedToWin;
            AmountWave = Mathf.Clamp(AmountWave, 0, 1);
            WaveScroll.fillAmount = AmountWave;
            WaveScroll.color = Color.Lerp(ZeroColor, FullColor, AmountWave);
            if (CurrentWave >= PlayerState.WaveReachedToWin)
            {
                WaveCheck.enabled = true;
            } else {
                WaveCheck.enabled = false;
            }

            yield return new WaitForSecondsRealtime(.5f);
        }
        while (CurrentDestroyTank < PlayerState.CurrentDestroyTankToWin)
        {
            CurrentDestroyTank++;
            TankDestroyText.text = CurrentDestroyTank + "/" + PlayerState.DestroyTankReachedToWin;
            AmountDestroyTank = CurrentDestroyTank / PlayerState.DestroyTankReachedToWin;
            AmountDestroyTank = Mathf.Clamp(AmountDestroyTank, 0, 1);
            TankDestroyScroll.fillAmount = AmountDestroyTank;
            TankDestroyScroll.color = Color.Lerp(ZeroColor, FullColor, AmountDestroyTank);
            if (CurrentDestroyTank >= PlayerState.DestroyTankReachedToWin)
            {
                TankDestroyCheck.enabled = true;
            } else {
                TankDestroyCheck.enabled = false;
            }

            yield return new WaitForSecondsRealtime(.5f);
        }
        while (CurrentTime < PlayerState.CurrentTimeToWin)
        {
            CurrentTime++;
            // Formats the values as minutes and seconds: a count of 75 against a goal of 120 shows
            // 01:15.00/02:00.
            TimeText.text = Mathf.Floor(CurrentTime / 60).ToString("00") + ":" + (CurrentTime % 60).ToString("00.00") + "/" + Mathf.Floor(PlayerState.TimeReachedToWin / 60).ToString("00") + ":" + (PlayerState.TimeReachedToWin % 60).ToString("00");
            AmountTime = CurrentTime / PlayerState.TimeReachedToWin;
            AmountTime = Mathf.Clamp(AmountTime, 0, 1);
            TimeScroll.fillAmount = AmountTime;
            TimeScroll.color = Color.Lerp(ZeroColor, FullColor, AmountTime);
            if (CurrentTime >= PlayerState.TimeReachedToWin)
            {
                TimeCheck.enabled = true;
            } else {
                TimeCheck.enabled = false;
            }

            yield return new WaitForSecondsRealtime(.01f);
        }

        // Marks the count-up as finished.
        ScrollCompleted = true;
    }
}
