/*
 * Each test boots a level or the menu through GameTest, lets level time run, and checks waves,
 * tower and tank fire, shots, missile splash, base fire and health bars. Results are read from the
 * shared PlayerState counters, from the sound lines collected in Log, and from private fields read
 * by reflection through Field. Tanks are found by the tags "Enemey" and "Player" as they stand.
 * Shoot clones a shot prefab and aims it directly, so hits can be checked without a tower firing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Reads the private health field by its exact name, so renaming that field breaks these tests.
    /// </summary>
    static float Health(TankController tank) => Field<float>(tank, "Y_TankCurentHeallth");
    /// <summary>
    /// Waits the gap between a target level time and the level clock now, so each test can name
    /// moments in level seconds rather than in seconds since Play returned.
    /// </summary>
    static void WaitUntilLevelTime(float seconds) => Wait(seconds - PlayerState.CurrentTimeToWin);

    /// <summary>
    /// The tag passed with the target names the side the shot may hit; the clone is returned so a
    /// test can later check that it is gone.
    /// </summary>
    static GameObject Shoot(GameObject shot, Vector3 from, Transform target, string tag)
    {
        var copy = Object.Instantiate(shot, from, Quaternion.identity);
        copy.GetComponent<BulletManager>().SetBulletTarget(target, tag);
        return copy;
    }

    [Fact]
    public void The_first_wave_spawns_4_s_after_the_start_at_each_entry_rate_toward_the_player_base()
    {
        Play();
        // No enemy at level time 3.8 but exactly one at 4.2 pins the first spawn between the two,
        // near x 54.
        WaitUntilLevelTime(3.8f);
        Assert.Empty(Tanks("Enemey"));
        Wait(0.4f);
        var first = Assert.Single(Tanks("Enemey"));
        Assert.InRange(first.transform.position.x, 53f, 55f);
        // After the first tank the enemy state reads 1 and the wave state 3; two seconds on it
        // reads 2, so the count rises with each spawn, and the first tank must by then be below x
        // 50.
        Assert.Equal((1f, 3f), (PlayerState.Y_EnemeyState, PlayerState.Y_WaveState));
        Wait(2);
        Assert.Equal(2f, PlayerState.Y_EnemeyState);
        Assert.True(first.transform.position.x < 50f);
        Wait(2);
        // By about level time 8.2 the first wave counts as done.
        Assert.Equal(1f, PlayerState.CurrentWaveToWin);
    }

    [Fact]
    public void The_next_wave_waits_until_no_enemy_is_alive_plus_the_gap()
    {
        Play();
        // With range 0 the player base cannot shoot, so both enemies stay alive until they are
        // killed by hand at level time 14.
        Get<Bass>("PlayerBase").Y_TurretRang = 0;
        WaitUntilLevelTime(14);
        Assert.Equal(2, Tanks("Enemey").Length);
        foreach (var tank in Tanks("Enemey")) tank.TakeDamage(1000);
        // The dead tanks are gone within 4.5 s, and the next wave's first tank, a HoverTank clone,
        // must appear only in the following second.
        Wait(4.5f);
        Assert.Empty(Tanks("Enemey"));
        Wait(1);
        Assert.Equal("HoverTank(Clone)", Assert.Single(Tanks("Enemey")).name);
    }

    [Fact]
    public void A_wave_whose_tanks_all_fall_while_it_spawns_is_spawned_once()
    {
        Play(2, 1);
        // Every tank is killed within 0.1 s of appearing until level time 14.5; the counters must
        // end at 3 destroyed and 1 wave, so a wave emptied while it spawns is not spawned or
        // counted again.
        while (PlayerState.CurrentTimeToWin < 14.5f)
        {
            foreach (var tank in Tanks("Enemey")) tank.TakeDamage(1000);
            Wait(0.1f);
        }
        Assert.Equal((3f, 1f), (PlayerState.CurrentDestroyTankToWin, PlayerState.CurrentWaveToWin));
    }

    [Fact]
    public void A_bullet_tower_turns_to_the_nearest_enemy_in_range_and_fires_from_its_holes()
    {
        Play();
        Build("StanderdBullet", "Spot3");
        WaitUntilLevelTime(7);
        Assert.True(Heard("MachineGun"));
        var tower = Find("StanderdBullet1(Clone)").transform;
        var target = Tanks("Enemey").OrderBy(t => Vector3.Distance(t.transform.position, tower.position)).First().transform;
        // The first child is the turning part; a dot product above 0.9 means its forward axis
        // points within about 25.8 degrees of the nearest enemy.
        var facing = tower.GetChild(0).rotation * Vector3.forward;
        Assert.True(Vector3.Dot(facing.normalized, (target.position - tower.position).normalized) > 0.9f);
    }

    [Fact]
    public void Towers_hold_fire_while_the_power_need_passes_the_supply()
    {
        Play();
        Build("LaserTower", "Spot1");
        Build("MissilLauncher", "Spot2");
        Build("StanderdBullet", "Spot3");
        WaitUntilLevelTime(14);
        // The three towers need 110 power against a supply of 100 (see LevelTests), so none of
        // their fire sounds may appear by level time 14.
        Assert.DoesNotContain(Log, line => line is "sound: MachineGun" or "sound: RocketLauncher" or "sound: LaserFire");
    }

    [Fact]
    public void A_laser_tower_pulses_a_beam_that_damages_its_target()
    {
        Play();
        Build("LaserTower", "Spot3");
        WaitUntilLevelTime(8);
        Assert.True(Heard("LaserFire"));
        Assert.Contains(Tanks("Enemey"), t => Health(t) < 100f);
        var laser = Find("LaserTower1(Clone)").GetComponent<Turret>();
        // Samples the beam's enabled flag once per host frame for 90 frames; seeing exactly two
        // distinct values means it turned both on and off.
        var seen = Enumerable.Range(0, 90).Select(_ => { Wait(Host.Frame); return laser.LaserLine.enabled; }).Distinct().Count();
        Assert.Equal(2, seen);
    }

    [Fact]
    public void A_shot_hits_once_a_missile_splashes_less_with_distance_and_a_shot_without_target_goes()
    {
        Play();
        WaitUntilLevelTime(6.2f);
        // At level time 6.2 two enemies exist; the first is the target and the second is later
        // moved beside it.
        var (near, far) = (Tanks("Enemey")[0], Tanks("Enemey")[1]);
        var bullet = Shoot(Prefabs.Bullet, near.transform.position + new Vector3(-3, 0, 0), near.transform, "Enemey");
        Wait(0.5f);
        // One bullet takes 10 of the 100 health and the bullet counts as destroyed, so it hits
        // only once.
        Assert.Equal(90f, Health(near));
        Assert.False(bullet);

        // Placing the second tank 2 units from the target puts it inside the missile's splash.
        far.transform.position = near.transform.position + new Vector3(2, 0, 0);
        Shoot(Prefabs.Missile, near.transform.position + new Vector3(-3, 0, 0), near.transform, "Enemey");
        Wait(0.5f);
        // The target must lose between 1 and 30 more, and the neighbour more than 0 but strictly
        // less than the target lost, so splash falls with distance.
        Assert.InRange(90f - Health(near), 1f, 30f);
        Assert.InRange(100f - Health(far), 0.01f, 90f - Health(near) - 0.01f);

        // This bullet starts far away, and its target is destroyed before it arrives; the bullet
        // must then be gone within 0.2 s.
        var orphan = Shoot(Prefabs.Bullet, new Vector3(30, 0, -20), near.transform, "Enemey");
        Object.Destroy(near.gameObject);
        Wait(0.2f);
        Assert.False(orphan);
    }

    [Fact]
    public void A_tank_halts_to_fire_at_the_nearest_opponent_in_range_and_a_destroyed_enemy_counts()
    {
        Play();
        Do("press BossTankButton", "click TankPad");
        var boss = Assert.Single(Tanks("Player"));
        // Polls in 0.1 s steps, at most 200 times or about 20 s, until the boss tank has chosen a
        // fire target.
        for (int i = 0; i < 200 && Field<Transform>(boss, "Y_TankFireTarget") == null; i++) Wait(0.1f);
        var at = boss.transform.position;
        Wait(0.5f);
        // The position must not change at all over 0.5 s while it has a target.
        Assert.Equal(at, boss.transform.position);
        Assert.True(Heard("TankFire"));
        Wait(10);
        Assert.True(Heard("BuggyTankAudioEXP"));
        Assert.True(PlayerState.CurrentDestroyTankToWin >= 1f);
    }

    [Fact]
    public void Enemy_shots_lower_a_tower_health_bar_and_at_zero_it_explodes_and_frees_the_spot()
    {
        Play();
        Build("PowerGenerator", "Spot1");
        var node = Get<NodeManager>("Spot1");
        Shoot(Prefabs.Bullet, node.transform.position + new Vector3(0, 0, -4), node.transform, "Player");
        Wait(2);
        // One bullet of 10 against the generator's 150 health leaves a fill of 140/150, about
        // 0.93; precision 1 compares both at one decimal.
        Assert.Equal(140f / 150f, node.Y_HealthBar.GetComponent<HealthBarManager>().HealthBarAmount.fillAmount, 1);
        // The remaining 140 makes 150 in total, so the tower must explode, leave the spot, untag
        // it, and return the supply to its base 100.
        node.TakeDamage(140);
        Wait(0.3f);
        Assert.True(Heard("TowerEXPAudio"));
        Assert.False(node.Y_Turret);
        Assert.Equal((100f, "Untagged"), (PlayerState.Y_CurrentPower, node.tag));
    }

    [Fact]
    public void A_base_shoots_opponents_in_range_and_the_enemy_base_destroyed_wins_the_mission()
    {
        Play();
        // A basic tank put at x 9 with the tags "Enemey" and "Player" gives the player base a
        // target within one second.
        var intruder = Object.Instantiate(Prefabs.Basic.TankPrefabe, new Vector3(9, 0, 0), Quaternion.identity).GetComponent<TankController>();
        intruder.SetTarget(Vector3.zero, "Enemey", "Player");
        Wait(1);
        Assert.True(Heard("BassFire"));
        Get<Bass>("EnemyBase").TakeDamage(1000);
        Wait(0.5f);
        Assert.True(Heard("BassDesrtroy"));
        Assert.Equal("Mission Completed", TextOf("EndTitle"));
    }

    [Fact]
    public void A_health_bar_slides_to_the_health_share_in_red_to_green_and_faces_the_camera()
    {
        Play();
        var bar = Get<Bass>("PlayerBase").Y_HealthBar;
        var manager = bar.GetComponent<HealthBarManager>();
        Wait(2);
        // 30 of 120 is a share of 0.25; after 1.5 s the fill must have slid to it and the color
        // must be the red-to-green blend at 0.25.
        manager.SetHealthBar(30, 120);
        Wait(1.5f);
        Assert.Equal(0.25f, manager.HealthBarAmount.fillAmount, 1);
        Assert.Equal(Color.Lerp(Color.red, Color.green, 0.25f), manager.HealthBarAmount.color);
        var look = Camera.main.transform.rotation * Vector3.forward;
        // A dot of -1 to three places means the bar's forward points exactly opposite the camera's
        // forward.
        Assert.Equal(-1f, Vector3.Dot(bar.transform.rotation * Vector3.forward, look), 3);
    }
}
