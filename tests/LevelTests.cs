/*
 * These tests play level 1, mission 1 and check the economy and its controls: starting goals, the
 * armed shop pick, building, upgrading, selling, tank deployment, the gold miner, the HUD, the win
 * check and the pause menu. They act through the host's press, click and wait commands and read
 * results from PlayerState, BuildManager, spot nodes and named UI texts. The money and power sums
 * in the comments below are traced from the values the tests assert.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static float Money => PlayerState.CurrentMoneyToWin;

    [Fact]
    public void Round_starts_with_3000_money_100_power_and_the_goals_and_power_sounds_follow_the_supply()
    {
        Play();
        // A round opens with 3000 money, a supply of 100 and no need; goals start at zero, with a
        // money goal of 2000.
        Assert.Equal((3000f, 100f, 0f), (Money, PlayerState.Y_CurrentPower, PlayerState.Y_NeedPower));
        Assert.Equal((0f, 0f, 2000f), (PlayerState.CurrentDestroyTankToWin, PlayerState.Y_EnemeyState, PlayerState.MoneyReachedToWin));
        Assert.InRange(PlayerState.CurrentTimeToWin, 0f, 1f);
        Build("LaserTower", "Spot1");
        Build("MissilLauncher", "Spot2");
        Build("StanderdBullet", "Spot3");
        // The three towers need 110 together, above the 100 supply; the bullet tower alone needs
        // 20, per the build test.
        Assert.Equal(110f, PlayerState.Y_NeedPower);
        Wait(1.1f);
        Assert.True(Heard("NoPowerAudio"));
        // Selling the bullet tower lowers the need to 90, within the supply, and the power-return
        // sound must follow.
        Do("click Spot3", "wait 0.3", "press Sell3", "wait 1.1");
        Assert.True(Heard("ReturnPowerAudio"));
    }

    [Fact]
    public void Shop_pick_arms_one_purchase_greys_its_button_and_labels_it_until_used_and_not_while_paused()
    {
        Play();
        Do("press StanderdBulletButton");
        // Pressing a shop button arms that prefab, greys the button and shows a name-and-price
        // label.
        Assert.Same(Prefabs.Standard, BuildManager.Y_Instance.Y_TurretToBuild);
        Assert.False(Get<Button>("StanderdBulletButton").interactable);
        Assert.Equal("StanderdBullet\n250 $", TextOf("StanderdBulletLabel"));
        Do("press BasicTankButton");
        // Arming a tank clears the armed tower, so only one purchase is armed at a time, and the
        // tower button comes back.
        Assert.Null(BuildManager.Y_Instance.Y_TurretToBuild);
        Assert.Same(Prefabs.Basic, BuildManager.Y_Instance.Y_TankToInstant);
        Assert.True(Get<Button>("StanderdBulletButton").interactable);
        Assert.Equal("BasicTank\n300 $", TextOf("BasicTankLabel"));
        // A shop press while paused must leave the armed tank in place.
        Do("press PauseButton", "press GoldMinerButton", "press ContinueButton");
        Assert.Same(Prefabs.Basic, BuildManager.Y_Instance.Y_TankToInstant);
        // Using the pick on the tank pad re-enables its button and removes its label.
        Do("click TankPad", "wait 0.5");
        Assert.True(Get<Button>("BasicTankButton").interactable);
        Assert.Null(Find("BasicTankLabel"));
    }

    [Fact]
    public void Building_charges_the_level_1_cost_adds_its_power_and_places_the_tower_with_sound_and_effect()
    {
        Play();
        Do("press StanderdBulletButton");
        // Arming swaps the spot's material name to SpotArmed; after the build it is SpotIdle
        // again.
        Assert.Equal("SpotArmed", Get<Renderer>("Spot1").material.name);
        Do("click Spot1");
        // 3000 less the level 1 cost of 250 gives 2750, and the need rises by 20.
        Assert.Equal((2750f, 20f), (Money, PlayerState.Y_NeedPower));
        Assert.Equal(Find("StanderdBullet1(Clone)"), Get<NodeManager>("Spot1").Y_Turret);
        Assert.Equal("Player", Find("Spot1").tag);
        Assert.NotNull(Find("BuildFBX(Clone)"));
        Assert.True(Heard("BuildAudio"));
        Assert.Equal("SpotIdle", Get<Renderer>("Spot1").material.name);
    }

    [Fact]
    public void Building_is_refused_without_money_while_paused_and_with_the_pointer_over_the_UI()
    {
        Play();
        // With 100 money the 250 tower is refused with a sound and the pick is cleared.
        PlayerState.CurrentMoneyToWin = 100;
        Build("StanderdBullet", "Spot1");
        Assert.True(Heard("NoMoneyAudio"));
        Assert.Null(BuildManager.Y_Instance.Y_TurretToBuild);
        PlayerState.CurrentMoneyToWin = 3000;
        // A spot click while paused builds nothing.
        Do("press StanderdBulletButton", "press PauseButton", "click Spot1", "press ContinueButton");
        // With the pointer over the UI, even a direct OnMouseDown builds nothing, so money stays
        // 3000 and the spot empty.
        EventSystem.PointerOverUI = true;
        Find("Spot1").SendMessage("OnMouseDown");
        Wait(0.2f);
        Assert.False(Get<NodeManager>("Spot1").Y_Turret);
        Assert.Equal(3000f, Money);
    }

    [Fact]
    public void Tower_options_show_prices_close_after_4_s_upgrade_to_max_level_and_sell_for_half_of_all_paid()
    {
        Play();
        Build("StanderdBullet", "Spot1");
        Do("click Spot1", "wait 0.3");
        // Sell price 125 is half of the 250 paid; the upgrade price is the level 2 cost of 200.
        Assert.Equal(("125", "200"), (TextOf("SellPrice1"), TextOf("UpgradePrice1")));
        // The options panel closes on its own after 4 s.
        Wait(4.5f);
        Assert.Null(Find("Options1"));
        Upgrade(1);
        // 2750 less 200 gives 2550, and the need goes from 20 to 25.
        Assert.Equal((2550f, 25f), (Money, PlayerState.Y_NeedPower));
        Assert.Equal(Find("StanderdBullet2(Clone)"), Get<NodeManager>("Spot1").Y_Turret);
        Upgrade(1);
        Do("click Spot1", "wait 0.3");
        // The level 3 upgrade costs 250: 2550 less 250 gives 2300, and the need reaches 30.
        Assert.Equal((2300f, 30f), (Money, PlayerState.Y_NeedPower));
        Assert.False(Get<Button>("Upgrade1").interactable);
        // Sell price 350 is half of 250 + 200 + 250 = 700; at level 3 the upgrade button is off.
        Assert.Equal(("350", "Max Level"), (TextOf("SellPrice1"), TextOf("UpgradePrice1")));
        // Pressing sell twice pays once: 2300 + 350 = 2650, with the need back to 0.
        Do("press Sell1", "press Sell1", "wait 0.3");
        Assert.Equal((2650f, 0f), (Money, PlayerState.Y_NeedPower));
        Assert.False(Get<NodeManager>("Spot1").Y_Turret);
        Assert.Equal("Untagged", Find("Spot1").tag);
    }

    [Fact]
    public void Selling_at_levels_1_and_2_refunds_half_and_takes_back_that_level_power()
    {
        Play();
        Build("PowerGenerator", "Spot1");
        Build("PowerGenerator", "Spot2");
        Upgrade(2);
        // Two level 1 generators and one upgrade cost 400 in total and raise the supply by 130
        // over the base 100.
        Assert.Equal((2600f, 230f), (Money, PlayerState.Y_CurrentPower));
        Do("click Spot1", "wait 0.3", "press Sell1", "click Spot2", "wait 0.3", "press Sell2");
        // Selling both returns 200, half of the 400 paid, and the supply falls back to 100.
        Assert.Equal((2800f, 100f), (Money, PlayerState.Y_CurrentPower));
    }

    [Fact]
    public void A_level_3_tower_gets_the_level_3_health()
    {
        Play();
        Build("PowerGenerator", "Spot1");
        Upgrade(1);
        Upgrade(1);
        var node = Get<NodeManager>("Spot1");
        // Surviving 220 damage but falling at 250 places level 3 health above 220 and at most 250.
        node.TakeDamage(220);
        Wait(0.3f);
        Assert.True(node.Y_Turret);
        node.TakeDamage(30);
        Wait(0.3f);
        Assert.False(node.Y_Turret);
    }

    [Fact]
    public void Deploying_spends_the_price_and_sends_a_player_tank_to_the_enemy_base_unless_money_is_short()
    {
        Play();
        Do("press BasicTankButton", "click TankPad", "wait 1");
        // 3000 less the basic tank's 300 gives 2700; the tank starts near x 9.
        Assert.Equal(2700f, Money);
        var tank = Assert.Single(Tanks("Player"));
        Assert.InRange(tank.transform.position.x, 8f, 10f);
        Assert.Null(BuildManager.Y_Instance.Y_TankToInstant);
        // With 100 money the boss tank is refused, no second tank appears, and the pick is
        // cleared.
        PlayerState.CurrentMoneyToWin = 100;
        Do("press BossTankButton", "click TankPad");
        Assert.Single(Tanks("Player"));
        Assert.Null(BuildManager.Y_Instance.Y_TankToInstant);
    }

    [Fact]
    public void A_gold_miner_pays_each_period_only_while_the_power_covers_the_need()
    {
        Play();
        Build("GoldMiner", "Spot1");
        Wait(3.05f);
        Assert.Equal(2830f, Money);
        // Money must be 2830 after the build and one payout; a need of 150, above the 100 supply,
        // stops the next payouts.
        PlayerState.Y_NeedPower = 150;
        Wait(2f);
        Assert.Equal(2830f, Money);
    }

    [Fact]
    public void Hud_counts_toward_the_live_values_and_the_mission_is_won_when_all_four_goals_are_reached()
    {
        Play();
        Build("StanderdBullet", "Spot1");
        Wait(4);
        // The money text reads current over goal, and power reads need over supply; the bar fill
        // is 20/100 = 0.2.
        Assert.Equal(("2750/2000", "20/100"), (TextOf("MoneyText"), TextOf("PowerText")));
        Assert.Equal(0.2f, Get<Image>("PowerBar").fillAmount, 3);
        Assert.StartsWith("00:0", TextOf("TimeText"));
        Wait(40);
        // After 44 s, past the 30 s time goal, both enemies are destroyed and the mission is won.
        Assert.Equal(("2/2", "Mission Completed"), (TextOf("TanksText"), TextOf("EndTitle")));
    }

    [Fact]
    public void The_hud_win_waits_for_the_tank_goal_when_the_other_three_are_met()
    {
        Play();
        var playerBase = Get<Bass>("PlayerBase");
        (playerBase.Y_TurretRang, playerBase.Y_BassCurentHealth) = (0, 1e6f);
        Wait(34);
        Assert.False(PlayerState.GameWin);
        foreach (var tank in Tanks("Enemey")) tank.TakeDamage(1000);
        Wait(3);
        Assert.True(PlayerState.GameWin);
    }

    [Fact]
    public void Pause_freezes_and_locks_panels_swap_and_retry_or_main_menu_run_time_again()
    {
        Play();
        Do("press PauseButton");
        // Pause stops time with a time scale of 0 and locks the camera.
        Assert.Equal((0f, false), (Time.timeScale, GameController.CameraCanMove));
        Do("press RetryMenuButton");
        Assert.Equal((true, false), (Find("RetryPanel") != null, Find("PausePanel") != null));
        Do("press RetryNoButton", "press SettingsMenuButton");
        Assert.NotNull(Find("SettingPanel"));
        Do("press SettingsBackButton", "press ExitMenuButton");
        Assert.NotNull(Find("ExitPanel"));
        Do("press ExitNoButton", "press ContinueButton");
        Assert.Equal((1f, true), (Time.timeScale, GameController.CameraCanMove));
        Wait(3);
        // Retry reloads the level with time running and the level clock back under 1 s.
        Do("press PauseButton", "press RetryMenuButton", "press RetryYesButton", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(PlayerState.CurrentTimeToWin, 0f, 1f);
        Do("press PauseButton", "press ExitMenuButton", "press ExitYesButton", "wait 1.5");
        // Exit returns to the Menu scene with a time scale of 1.
        Assert.Equal(("Menu", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }
}
