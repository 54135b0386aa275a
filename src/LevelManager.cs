/*
 * Builds the level and mission selection menu from saved progress and starts the chosen mission.
 * UpdateLevel decodes the stored level-mission float and unlocks the level buttons, and
 * SellectLevel unlocks that level's mission buttons. PlayMission copies the chosen mission's goals
 * from LevelMission into GameController, then fades to the level scene. SellectLevel and
 * SellectMission must run before PlayMission, since it uses the indices they store.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    public Fader FaderTo;

    public MissionManager[] LevelMission;

    float LevelReached;
    float MissionReached;

    int SellectedMission;
    int SellectedLevel;

    public Button[] LevelButtons;
    public Button[] MissionButtons;

    public Image[] LevelImagComplete;
    public Image[] MissionImagComplete;
    
    // Level and Mission
    float TimeReachedToWin;
    int DestroyTankReachedToWin;
    int MoneyReachedToWin;
    int WaveReachedToWin;

    // Use this for initialization
    void Start () {

        UpdateLevel();
    }

    void UpdateLevel()
    {
        // The default 1.1 decodes to level 1, mission 1. The floor gives 1 and the rest is about
        // 0.1; rounding after multiplying by ten removes float error such as 1.0000002.
        LevelReached = Mathf.Floor(PlayerPrefs.GetFloat("LevelMissionReached", 1.1f));
        MissionReached = PlayerPrefs.GetFloat("LevelMissionReached", 1.1f) - LevelReached;
        MissionReached *= 10;
        MissionReached = Mathf.Round(MissionReached);

        for (int a = 0; a < LevelMission.Length; a++)
        {
            LevelButtons[a].interactable = false;
            // Buttons with an index below LevelReached unlock, and each unlocked level after the
            // first marks the one before it as complete. LevelButtons must be at least as long as
            // LevelMission.
            if (a < LevelReached)
            {
                LevelButtons[a].interactable = true;
                if (a > 0)
                {
                    LevelImagComplete[a - 1].enabled = true;
                }
            }
            else
            {
                LevelButtons[a].interactable = false;
                if (a > 0)
                {
                    LevelImagComplete[a - 1].enabled = false;
                }
            }
        }

        SellectLevel(0);
    }

    public void SellectLevel(int Level)
    {
        SellectedLevel = Level;

        // A level below LevelReached is complete, so all its missions open; the reached level opens
        // those below MissionReached. MissionButtons and MissionImagComplete must cover MissionCount
        // entries.
        for (int a = 0; a < LevelMission[Level].MissionCount; a++)
        {
            MissionImagComplete[a].enabled = false;
            if (a < MissionReached || Level + 1 < LevelReached)
            {
                MissionButtons[a].interactable = true;
                if (a > 0)
                {
                    MissionImagComplete[a - 1].enabled = true;
                }
            }
            else
            {
                MissionButtons[a].interactable = false;
                if (a > 0)
                {
                    MissionImagComplete[a - 1].enabled = false;
                }
            }
        }
    }

    public void SellectMission(int Mission)
    {
        SellectedMission = Mission;
    }

    public void PlayMission()
    {
        SetMission(SellectedLevel, SellectedMission);
    }

    void SetMission(int _Level, int _Mission)
    {
        TimeReachedToWin = LevelMission[_Level].TimeReachedToWin[_Mission];
        DestroyTankReachedToWin = LevelMission[_Level].DestroyTankReachedToWin[_Mission];
        MoneyReachedToWin = LevelMission[_Level].MoneyReachedToWin[_Mission];
        WaveReachedToWin = LevelMission[_Level].WaveReachedToWin[_Mission];

        // Level and mission are passed 1-based, along with the decoded progress, so WinLevelUI can
        // compare the new position with the saved one.
        GameController.InsGameController.SetLevel(TimeReachedToWin, DestroyTankReachedToWin, MoneyReachedToWin, WaveReachedToWin, SellectedLevel + 1, SellectedMission + 1, LevelReached, MissionReached);

        // The scene name uses the 0-based index, so the first level loads the scene named Level0.
        FaderTo.FadeTo("Level"+ SellectedLevel);
    }

    // Update is called once per frame
    void Update () {

    }
}
