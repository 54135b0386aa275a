/*
 * End-of-mission tests that play a mission through the shared GameTest helpers and then check the
 * end screen, the saved LevelMissionReached progress and where the end buttons lead. Wins and
 * losses are driven only by building, upgrading and waiting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultTests : GameTest
{
    /// <summary>
    /// Two StanderdBullet towers and a 50-unit wait are enough for every test that calls this to
    /// reach a win.
    /// </summary>
    void WinFirstMission()
    {
        Play();
        Build("StanderdBullet", "Spot1");
        Build("StanderdBullet", "Spot2");
        Wait(50);
    }

    [Fact]
    public void A_win_saves_the_next_mission_freezes_time_and_counts_the_goals_with_check_marks()
    {
        WinFirstMission();
        Assert.True(Heard("WinAudio"));
        // Progress is a level.mission float, so winning the first mission stores 1.2.
        Assert.Equal(1.2f, PlayerPrefs.GetFloat("LevelMissionReached", 0));
        Assert.Equal((0f, "Mission Completed"), (Time.timeScale, TextOf("EndTitle")));
        Assert.Equal(1f, Get<CanvasGroup>("EndBackground").alpha, 3);
        Assert.Equal("2/2", TextOf("EndTanksText"));
        Assert.True(Get<Image>("EndMoneyCheck").enabled && Get<Image>("EndWaveCheck").enabled && Get<Image>("EndTanksCheck").enabled && Get<Image>("EndTimeCheck").enabled);
        Do("press EndMenuButton", "wait 1.5");
        Assert.Equal(("Menu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
        // Going back to the menu must not change the stored progress.
        Assert.Equal(1.2f, PlayerPrefs.GetFloat("LevelMissionReached", 0));
    }

    [Fact]
    public void A_win_below_the_saved_progress_keeps_the_saved_progress()
    {
        // The value is set before Host.Boot, so the booted game already holds progress ahead of
        // the mission about to be won.
        PlayerPrefs.SetFloat("LevelMissionReached", 1.3f);
        Host.Boot();
        WinFirstMission();
        Assert.True(PlayerState.GameWin);
        Assert.Equal(1.3f, PlayerPrefs.GetFloat("LevelMissionReached", 0));
    }

    [Fact]
    public void Winning_a_levels_ninth_mission_saves_the_next_level_and_opens_it()
    {
        PlayerPrefs.SetFloat("LevelMissionReached", 1.9f);
        Host.Boot();
        Play(1, 9);
        Build("GoldMiner", "Spot1");
        Build("StanderdBullet", "Spot2");
        Build("StanderdBullet", "Spot3");
        // Each of the three spots is upgraded twice.
        foreach (var spot in new[] { 1, 1, 2, 2, 3, 3 }) Upgrade(spot);
        Wait(125);
        // After mission 9 the value rolls over to the next level, so 1.9 becomes 2.
        Assert.Equal(("Mission Completed", 2f), (TextOf("EndTitle"), PlayerPrefs.GetFloat("LevelMissionReached", 0)));
        Do("press EndMenuButton", "wait 1.5", "press LevelsButton", "wait 0.5");
        Assert.True(Get<Button>("Level2Button").interactable);
        Do("press Level2Button", "press PlayButton", "wait 1.5");
        // The second level's button loads scene Level1, and its win targets come out as 40 and 3.
        Assert.Equal(("Level1", 40f, 3f), (SceneManager.GetActiveScene().name, PlayerState.TimeReachedToWin, PlayerState.DestroyTankReachedToWin));
    }

    [Fact]
    public void A_loss_locks_the_camera_reads_mission_faild_and_retry_reloads_the_level()
    {
        Play();
        while (!PlayerState.GameOver) Wait(0.1f);
        Wait(0.5f);
        // Half a second after the loss the end background is still only at 0.1 alpha.
        Assert.Equal(0.1f, Get<CanvasGroup>("EndBackground").alpha);
        Wait(15);
        Assert.Equal(("Mission Faild", false), (TextOf("EndTitle"), GameController.CameraCanMove));
        Assert.True(Get<Image>("EndWaveCheck").enabled);
        Assert.False(Get<Image>("EndTanksCheck").enabled);
        // The -1 default is returned, so a loss stores no progress at all.
        Assert.Equal(-1f, PlayerPrefs.GetFloat("LevelMissionReached", -1));
        Do("press EndRetryButton", "wait 1.5");
        Assert.Equal(("Level0", 1f, false), (SceneManager.GetActiveScene().name, Time.timeScale, PlayerState.GameOver));
        Assert.Null(Find("EndPanel"));
    }
}
