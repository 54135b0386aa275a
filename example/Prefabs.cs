// The game's assets, made once outside any scene: shots, towers, tanks, blank effect placeholders,
// blank audio clips, the mixer and the spots' materials.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using static Make;

/// <summary>
/// All fields are static and are filled once by Create. Every scene builder reads them, so Create
/// must run before any scene is built.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Create turns each name into a 0.25 s clip in this order, and Scenes.Sound copies each clip's
    /// name into AudioName. These strings are therefore the names sounds go by, spelt as they
    /// stand.
    /// </summary>
    public static readonly string[] SoundNames =
    {
        "ForwardAudio", "BackButtonAudio", "WinAudio", "NoPowerAudio", "ReturnPowerAudio", "NoMoneyAudio",
        "MachineGun", "RocketLauncher", "LaserFire", "TankFire", "FlyTankAudioEXP", "BuggyTankAudioEXP",
        "HoverTankAudioEXP", "BossTankAudioEXP", "BassDesrtroy", "BassFire", "BuildAudio", "UpgradeAudio",
        "SellAudio", "TowerEXPAudio",
    };

    public static GameObject Bullet, Missile;
    public static GameObject[] Effects;
    public static TurretShopPrefabe Miner, Power, Standard, Launcher, Laser;
    public static TankShopPrefabe Basic, Hover, Boss, Flayer;
    /// <summary>
    /// Effect clips are 0.25 s long, and the two music clips 20 s.
    /// </summary>
    public static AudioClip[] Clips, Music;
    public static AudioMixer Mixer;
    public static AudioMixerGroup EffectsGroup, MusicGroup;
    /// <summary>
    /// Spots and the tank pad receive these in crossed slots: Armed goes to NodeMat0 and
    /// TankNodeMat0, Idle to NodeMat1 and TankNodeMat1.
    /// </summary>
    public static Material Idle, Armed;

    public static void Create()
    {
        // Shots, effects, towers and tanks are created while Engine.AssetMode is set. The clips,
        // mixer, groups and materials made after it is cleared are not.
        Engine.AssetMode = true;
        // The Bullet moves at speed 25 and does 10 damage with an explosion radius of 0.
        Bullet = Shot("Bullet", 25, 10, 0);
        // The Missile is slower at 15 but does 30 damage with radius 3.
        Missile = Shot("Missile", 15, 30, 3);
        // The effects are empty objects. ParticleManager receives them in this order.
        Effects = new[] { "BuildFBX", "TowerExplosionFBX", "SmallExplosionFBX", "BigExplosionFBX", "BulletHit", "RocketTrail", "RocketExplosionFBX", "LaserPFX" }
            .Select(n => new GameObject(n)).ToArray();
        // Each array holds levels 1 to 3: cost, power used and power generated. A level-2 miner
        // costs 150, uses 15 and gets a production value of 10 × 2 = 20.
        Miner = Tower("GoldMiner", new[] { 200, 150, 200 }, new[] { 10, 15, 20 }, new[] { 0, 0, 0 }, (g, level) =>
        {
            var miner = g.AddComponent<MinerTower>();
            miner.Y_MineProductionPerSeconde = 10 * level;
            miner.Y_TimeBeteewnWave = 1;
        });
        // The generator uses no power and generates 50, 80 and 120 by level.
        Power = Tower("PowerGenerator", new[] { 150, 100, 150 }, new[] { 0, 0, 0 }, new[] { 50, 80, 120 }, (g, level) => g.AddComponent<PowerTower>());
        // Range is 14 + level, giving 15, 16, 17, and FireRate is 1.2 − 0.2 × level, giving 1.0,
        // 0.8, 0.6.
        Standard = Tower("StanderdBullet", new[] { 250, 200, 250 }, new[] { 20, 25, 30 }, new[] { 0, 0, 0 }, (g, level) => Gun(g, 14 + level, 1.2f - 0.2f * level, Bullet).IsBulletTurret = true);
        // The launcher's range is 18, 19, 20, and its FireRate 3.0, 2.5, 2.0.
        Launcher = Tower("MissilLauncher", new[] { 400, 300, 350 }, new[] { 30, 35, 40 }, new[] { 0, 0, 0 }, (g, level) => Gun(g, 17 + level, 3.5f - 0.5f * level, Missile).IsRocketTurret = true);
        Laser = Tower("LaserTower", new[] { 500, 400, 450 }, new[] { 60, 65, 70 }, new[] { 0, 0, 0 }, (g, level) =>
        {
            // No shot prefab is passed. Range 14 and rate 1.5 are the same at every level; only
            // the damage grows, 25, 35, 45.
            var laser = Gun(g, 14, 1.5f, null);
            laser.IsLaserTurret = true;
            // The beam hangs under the rotating head made by Gun, so it turns with it. The line
            // and the light both start disabled.
            laser.LaserLine = Go("Beam", laser.Y_PartToRotationTurret.gameObject).AddComponent<LineRenderer>();
            laser.LaserLine.enabled = false;
            laser.Y_LaserLight = Go("LaserLight", g).AddComponent<Light>();
            laser.Y_LaserLight.enabled = false;
            laser.Y_LaserEnabledTime = 0.3f;
            laser.Y_LaserDamageAmount = 15 + 10 * level;
        });
        // The arguments are price, health, speed and number of fire holes.
        Basic = Tank("BasicTank", 300, 100, 3, 2);
        Hover = Tank("HoverTank", 450, 150, 4, 3);
        Boss = Tank("BossTank", 900, 400, 2, 4);
        Flayer = Tank("FlayerTank", 600, 120, 5, 2);
        Engine.AssetMode = false;

        // The audio assets are made after AssetMode is cleared.
        Clips = SoundNames.Select(n => new AudioClip(n, 0.25f)).ToArray();
        Music = new[] { new AudioClip("Music1", 20), new AudioClip("Music2", 20) };
        Mixer = new AudioMixer();
        (EffectsGroup, MusicGroup) = (new AudioMixerGroup(), new AudioMixerGroup());
        (Idle, Armed) = (new Material("SpotIdle"), new Material("SpotArmed"));
    }

    static GameObject Shot(string name, float speed, float damage, float radius)
    {
        var g = new GameObject(name);
        g.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        g.AddComponent<Rigidbody>();
        var shot = g.AddComponent<BulletManager>();
        (shot.Y_BulletSpeed, shot.Y_DamageAmount, shot.Y_ExplosionRadius, shot.Y_ExplosionForce) = (speed, damage, radius, 5);
        (shot.Y_PlayerTag, shot.Y_EnemeyTag) = ("Player", "Enemey");
        return g;
    }

    /// <summary>
    /// Builds three objects named name1 to name3, calling parts with levels 1 to 3. The arrays are
    /// read at level − 1. Health is fixed at 150, 200 and 250, and the shop names are "name", "name
    /// 2" and "name 3".
    /// </summary>
    static TurretShopPrefabe Tower(string name, int[] cost, int[] used, int[] made, System.Action<GameObject, int> parts)
    {
        var levels = Enumerable.Range(1, 3).Select(level =>
        {
            var g = new GameObject(name + level);
            parts(g, level);
            return g;
        }).ToArray();
        return new TurretShopPrefabe
        {
            BuildAudio = "BuildAudio", EXPAudio = "TowerEXPAudio", SellAudio = "SellAudio", UpgradeAudio = "UpgradeAudio",
            Level1TurretPrefabe = levels[0], Level1TurretName = name, Level1TurretCost = cost[0], Level1TurretUsedPower = used[0],
            Level1TurretGeneratorPower = made[0], Level1TurretFullHealth = 150,
            Level2TurretPrefabe = levels[1], Level2TurretName = name + " 2", Level2TurretCost = cost[1], Level2TurretUsedPower = used[1],
            Level2TurretGeneratorPower = made[1], Level2TurretFullHealth = 200,
            Level3TurretPrefabe = levels[2], Level3TurretName = name + " 3", Level3TurretCost = cost[2], Level3TurretUsedPower = used[2],
            Level3TurretGeneratorPower = made[2], Level3TurretFulHealth = 250,
        };
    }

    /// <summary>
    /// The head sits 1.5 above the base. Its two fire holes are 0.3 to either side and 1 ahead, and
    /// the turret rotates at speed 5.
    /// </summary>
    static Turret Gun(GameObject g, float range, float rate, GameObject shot)
    {
        var gun = g.AddComponent<Turret>();
        var head = Go("Head", g, 0, 1.5f, 0);
        gun.Y_PartToRotationTurret = head.transform;
        gun.Y_FireHole = new[] { Go("Hole1", head, -0.3f, 0, 1).transform, Go("Hole2", head, 0.3f, 0, 1).transform };
        (gun.Y_TurretRang, gun.Y_FireRate, gun.Y_BulletPrefabe) = (range, rate, shot);
        (gun.Y_EnemyTag, gun.Y_SpeedTurretRotation) = ("Enemey", 5);
        return gun;
    }

    static TankShopPrefabe Tank(string name, int price, float health, float speed, int holes)
    {
        var g = new GameObject(name);
        g.AddComponent<NavMeshAgent>().speed = speed;
        g.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        g.AddComponent<Rigidbody>();
        var tank = g.AddComponent<TankController>();
        (tank.IsBuggy, tank.IsHover, tank.IsBoss, tank.IsFlayer) = (name == "BasicTank", name == "HoverTank", name == "BossTank", name == "FlayerTank");
        var head = Go("Turret", g, 0, 1, 0);
        tank.Y_PartToRotat = head.transform;
        // Holes sit at x = 0.3 × i − 0.5. Two holes give −0.5 and −0.2; four give −0.5, −0.2, 0.1
        // and 0.4.
        tank.Y_TankFireHole = Enumerable.Range(0, holes).Select(i => Go("Hole" + (i + 1), head, 0.3f * i - 0.5f, 0, 1)).ToArray();
        (tank.Y_BulletPrefabe, tank.Y_RocketPrefabe, tank.Y_HealthBar) = (Bullet, Missile, HealthBar(g));
        (tank.Y_StartTankHealth, tank.Y_TankFireRang, tank.Y_TankFireRate, tank.Y_SpeedTankRotation) = (health, 10, 2, 5);
        // The shop entry repeats the fire rate of 2 and range of 10 set on the controller. Health
        // is given to both.
        return new TankShopPrefabe { TankName = name, TankPrefabe = g, TankPrice = price, TankFullHealth = health, TankFireRate = 2, TankFireRang = 10 };
    }
}
