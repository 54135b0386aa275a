/*
 * Keeps one persistent controller that holds the current mission's goals and level position in
 * static fields for other scripts to read. LevelManager fills these through SetLevel before
 * loading a level scene. Update then watches PlayerState for a win or a loss, locks the camera
 * and, on a win, saves progress. Progress is one float in PlayerPrefs: the integer part is the
 * level and the tenths digit is the mission.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameController : MonoBehaviour {

    public static bool GameIsOver;
    public static bool GameIsWin;
    public static bool CameraCanMove;

    // tensions Recheard to win
    public static float TimeReachedToWin;
    public static int DestroyTankReachedToWin;
    public static int MoneyReachedToWin;
    public static int WaveReachedToWin;

    // Level and Mission
    public static float CurrentLevel;
    public static float CurrentMission;

    float MissionRecherd;
    float LevelRecherd;
    float OldLevelRecherd;
    float NewLevelRecherd;

    // Singleton
    public static GameController InsGameController;

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. Any later copy destroys
    /// itself and returns before DontDestroyOnLoad.
    /// </summary>
    private void Awake()
    {
        if (InsGameController == null)
        {
            InsGameController = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {

        CameraCanMove = true;

        GameIsOver = false;
        GameIsWin = false;

        PlayGamesPlatform.Activate();
    }

    void OnConnectClick()
    {

    }

    // Update is called once per frame
    void Update () {

        if (PlayerState.GameOver && !GameIsOver)
        {
            GameOverUI();
            GameIsOver = true;

            CameraCanMove = false;
        }

        if (PlayerState.GameWin && !GameIsWin)
        {
            WinLevelUI();
            GameIsWin = true;

            CameraCanMove = false;
        }
    }

    public void SetLevel(float _TimeReachedToWin, int _DestroyTankReachedToWin, int _MoneyReachedToWin, int _WaveReachedToWin, int _CurrentLevel, int _CurrentMission, float _LevelRecherd, float _MissionRecherd)
    {
        TimeReachedToWin = _TimeReachedToWin;
        DestroyTankReachedToWin = _DestroyTankReachedToWin;
        MoneyReachedToWin = _MoneyReachedToWin;
        WaveReachedToWin = _WaveReachedToWin;

        CurrentLevel = _CurrentLevel;
        CurrentMission = _CurrentMission;

        LevelRecherd = _LevelRecherd;
        MissionRecherd = _MissionRecherd;
    }

    //_______________________UIEND

    void GameOverUI()
    {

    }

    public void WinLevelUI()
    {
        FindObjectOfType<AudioManager>().PlaySound("WinAudio");

        // CurrentMission arrives 1-based from SetLevel and becomes the next mission as a tenth.
        // Mission 3 of level 2 gives 0.4 and a NewLevelRecherd of 2.4, which is saved only if it
        // is above the stored 2.3.
        CurrentMission++;
        CurrentMission = CurrentMission / 10;

        NewLevelRecherd = CurrentLevel + CurrentMission;
        OldLevelRecherd = LevelRecherd + (MissionRecherd/10);

        if(NewLevelRecherd > OldLevelRecherd)
        {
            PlayerPrefs.SetFloat("LevelMissionReached", NewLevelRecherd);
            Debug.Log(NewLevelRecherd);
        }
    }
}
