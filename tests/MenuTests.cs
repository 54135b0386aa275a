/*
 * Tests run in the menu right after boot and check gem rewards from ads, the panel show-and-hide
 * timing, level and mission unlocking from saved progress, and the audio and quality settings.
 * Saved values go through PlayerPrefs, which GameTest empties before each test, so the menu starts
 * with no progress unless a test writes some and boots again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Gems_a_finished_ad_adds_a_saved_gem_and_a_skipped_one_adds_nothing()
    {
        // With empty prefs the count starts at 10; a finished ad adds one and saves 11 under
        // GemCountCash.
        Assert.Equal("10", TextOf("GemText"));
        Do("press GemButton");
        Assert.Equal("11", TextOf("GemText"));
        Assert.Equal(11, PlayerPrefs.GetInt("GemCountCash", 0));
        // After an ad that reports Skipped, the shown and saved counts both stay 11.
        Do("ad Skipped", "press GemButton");
        Assert.Equal("11", TextOf("GemText"));
        Assert.Equal(11, PlayerPrefs.GetInt("GemCountCash", 0));
    }

    [Fact]
    public void Panels_open_close_and_switch_once_the_hide_ends_and_exit_quits()
    {
        Do("press LevelsButton", "wait 0.5");
        Assert.True(Find("LevelsPanel").activeSelf && Find("LevelsImage").activeSelf);
        // Once shown, the panels' container has a y scale of 1.
        Assert.Equal(1f, Find("PanelsContainer").transform.localScale.y, 2);
        Assert.True(Heard("ForwardAudio"));
        // Pressing the same button again closes the panel with the back sound.
        Do("press LevelsButton", "wait 0.5");
        Assert.Null(Find("LevelsPanel"));
        Assert.True(Heard("BackButtonAudio"));

        // Switching to another panel keeps the old one until its hide ends about 0.5 s later, then
        // shows the new one.
        Do("press LevelsButton", "wait 0.5", "press SettingsButton");
        Assert.NotNull(Find("LevelsPanel"));
        Assert.Null(Find("SettingsPanel"));
        Wait(0.5f);
        Assert.Null(Find("LevelsPanel"));
        Assert.True(Find("SettingsPanel").activeSelf && Find("SettingsImage").activeSelf);

        Do("press ExitButton");
        // Exit only sets the engine's quit request.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Level_select_with_no_progress_offers_level_1_mission_1_and_play_hands_the_goals_over()
    {
        Do("press LevelsButton", "wait 0.5");
        // With no progress, level 2 and mission 2 are locked.
        Assert.False(Get<UnityEngine.UI.Button>("Level2Button").interactable);
        Assert.False(Get<UnityEngine.UI.Button>("Mission2Button").interactable);
        Do("press Level1Button", "press Mission1Button", "press PlayButton", "wait 0.5");
        // During the 0.5 s fade the scene is still Menu; a second later level 1 has loaded as
        // scene Level0.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Wait(1);
        Assert.Equal("Level0", SceneManager.GetActiveScene().name);
        // Mission 1 of level 1 hands over goals of 30 s, 2 tanks, 2000 money and 1 wave.
        Assert.Equal((30f, 2f, 2000f, 1f), (PlayerState.TimeReachedToWin, PlayerState.DestroyTankReachedToWin, PlayerState.MoneyReachedToWin, PlayerState.WaveReachedToWin));
    }

    [Fact]
    public void Saved_progress_unlocks_levels_and_missions_and_marks_the_ones_before_complete()
    {
        // Progress 2.3 must unlock level 2 up to mission 3; booting again makes the menu read it.
        PlayerPrefs.SetFloat("LevelMissionReached", 2.3f);
        Host.Boot();
        Do("press LevelsButton", "wait 0.5");
        Assert.True(Get<UnityEngine.UI.Button>("Level2Button").interactable);
        Assert.True(Get<UnityEngine.UI.Image>("Level1Complete").enabled);
        // With level 1 passed, its missions open through 9 and mission 8 shows complete.
        Assert.True(Get<UnityEngine.UI.Button>("Mission9Button").interactable);
        Assert.True(Get<UnityEngine.UI.Image>("Mission8Complete").enabled);
        Do("press Level2Button");
        // In level 2 missions open up to 3, and only those before 3 show complete.
        Assert.True(Get<UnityEngine.UI.Button>("Mission3Button").interactable);
        Assert.False(Get<UnityEngine.UI.Button>("Mission4Button").interactable);
        Assert.True(Get<UnityEngine.UI.Image>("Mission2Complete").enabled);
        Assert.False(Get<UnityEngine.UI.Image>("Mission3Complete").enabled);
        Do("press Mission3Button", "press PlayButton", "wait 1.5");
        // Level 2 loads scene Level1, and its mission 3 asks for 60 s.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(60f, PlayerState.TimeReachedToWin);
    }

    [Fact]
    public void Settings_sliders_and_list_set_the_mixer_and_quality_and_reset_puts_back_0_0_2()
    {
        // Set commands move the sliders and the list, whose change events must write the mixer
        // volumes and the quality level.
        Do("press SettingsButton", "wait 0.5", "set MusicSlider -20", "set SFXSlider -10", "set QualityList 0");
        Prefabs.Mixer.GetFloat("MusicVolume", out var music);
        Prefabs.Mixer.GetFloat("SFXVolume", out var effects);
        Assert.Equal((-20f, -10f, 0), (music, effects, QualitySettings.GetQualityLevel()));
        // Reset returns music and effects to 0 and quality to 2.
        Do("press ResetButton");
        Prefabs.Mixer.GetFloat("MusicVolume", out music);
        Prefabs.Mixer.GetFloat("SFXVolume", out effects);
        Assert.Equal((0f, 0f, 2), (music, effects, QualitySettings.GetQualityLevel()));
    }
}
