// The scenes, built in code as the engine would load them: "Menu", "Level0" and "Level1".
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Host.Boot registers these builders. Each one creates its scene's objects and links components by
/// assigning fields directly. Everything from Prefabs is read here, so Prefabs.Create must already
/// have run.
/// </summary>
public static class Scenes
{
    // Goals per level, one entry a mission: time, tanks destroyed, money, waves.
    static readonly float[][] Times = { new float[] { 30, 40, 50, 60, 70, 80, 90, 100, 120 }, new float[] { 40, 50, 60, 70, 80, 90, 100, 110, 120 } };
    /// <summary>
    /// Each row is indexed [level][mission]. Level 1's third mission asks for 60 s, 5 tanks, 2100
    /// money and 2 waves. Every row has nine entries, matching MissionsPerLevel.
    /// </summary>
    static readonly int[][] Tanks = { new[] { 2, 3, 3, 4, 5, 5, 6, 6, 7 }, new[] { 3, 4, 5, 5, 6, 7, 7, 8, 9 } };
    static readonly int[][] Money = { new[] { 2000, 2000, 2100, 2100, 2200, 2200, 2300, 2400, 2500 }, new[] { 2000, 2000, 2100, 2200, 2200, 2300, 2400, 2400, 2500 } };
    /// <summary>
    /// No wave goal exceeds 3, the number of waves Level builds.
    /// </summary>
    static readonly int[][] Waves = { new[] { 1, 2, 2, 2, 3, 3, 3, 3, 3 }, new[] { 1, 2, 2, 2, 3, 3, 3, 3, 3 } };
    const int MissionsPerLevel = 9;

    /// <summary>
    /// Builds the menu's logic objects, one level-and-mission picker and one settings panel.
    /// </summary>
    public static void Menu()
    {
        // Shared comes first, giving the scene its camera and event system.
        Shared();
        Go("GameController").AddComponent<GameController>();
        var audio = Go("AudioManager").AddComponent<AudioManager>();
        // Effects go to EffectsGroup and music to MusicGroup, which keeps the two routed to
        // separate mixer groups.
        audio.Sounds = Prefabs.Clips.Select(c => Sound(c, Prefabs.EffectsGroup)).ToArray();
        audio.Musics = Prefabs.Music.Select(c => Sound(c, Prefabs.MusicGroup)).ToArray();
        var fader = FaderFor();
        var canvas = Go("Canvas");
        var menu = Go("MainMenu").AddComponent<MainMenu>();
        menu.GemCountText = Text(canvas, "GemText");
        Button(canvas, "GemButton", menu.GemPlus);
        Button(canvas, "ExitButton", menu.ExitButton);
        menu.PanelsContener = Go("PanelsContainer", canvas);
        // The container starts with a y scale of 0, as the spots' option panels do.
        menu.PanelsContener.transform.localScale = new Vector3(1, 0, 1);
        // All four panels start inactive.
        var levels = Go("LevelsPanel", menu.PanelsContener, active: false);
        var levelsImage = Go("LevelsImage", menu.PanelsContener, active: false);
        var settings = Go("SettingsPanel", menu.PanelsContener, active: false);
        var settingsImage = Go("SettingsImage", menu.PanelsContener, active: false);
        // The image panel is shown before its panel.
        Button(canvas, "LevelsButton", () => { menu.ShowImagPanel(levelsImage); menu.ShowPanel(levels); });
        Button(canvas, "SettingsButton", () => { menu.ShowImagPanel(settingsImage); menu.ShowPanel(settings); });
        SettingsIn(settings);

        var manager = Go("LevelManager").AddComponent<LevelManager>();
        manager.FaderTo = fader;
        // One MissionManager per level, each built from that level's row of goals.
        manager.LevelMission = Enumerable.Range(0, 2).Select(l => new MissionManager
        {
            MissionCount = MissionsPerLevel, TimeReachedToWin = Times[l], DestroyTankReachedToWin = Tanks[l], MoneyReachedToWin = Money[l], WaveReachedToWin = Waves[l],
        }).ToArray();
        menu.LevelScrollValue = Go("LevelScroll", levels);
        menu.LevelScrollValue.AddComponent<ScrollRect>();
        // Each lambda captures its own i from Range, so Level1Button calls SellectLevel(0) and
        // Level2Button calls SellectLevel(1). Object names count from 1, indices from 0.
        manager.LevelButtons = Enumerable.Range(0, 2).Select(i => Button(menu.LevelScrollValue, "Level" + (i + 1) + "Button", () => manager.SellectLevel(i))).ToArray();
        // The completion images start with their Image disabled.
        manager.LevelImagComplete = Enumerable.Range(0, 2).Select(i => Image(menu.LevelScrollValue, "Level" + (i + 1) + "Complete", false)).ToArray();
        menu.MissionScrollValue = Go("MissionScroll", levels);
        menu.MissionScrollValue.AddComponent<ScrollRect>();
        // Nine mission buttons, Mission1Button to Mission9Button, passing indices 0 to 8.
        manager.MissionButtons = Enumerable.Range(0, MissionsPerLevel).Select(i => Button(menu.MissionScrollValue, "Mission" + (i + 1) + "Button", () => manager.SellectMission(i))).ToArray();
        manager.MissionImagComplete = Enumerable.Range(0, MissionsPerLevel).Select(i => Image(menu.MissionScrollValue, "Mission" + (i + 1) + "Complete", false)).ToArray();
        // Play sits in the levels panel, so it is unreachable until that panel is active.
        Button(levels, "PlayButton", manager.PlayMission);
    }

    /// <summary>
    /// Boot passes 0 or 1. The number only changes wave sizes.
    /// </summary>
    public static void Level(int number)
    {
        var camera = Shared();
        // The camera starts at (30, 30, −25), tilted 50° down.
        camera.transform.position = new Vector3(30, 30, -25);
        camera.transform.rotation = Quaternion.Euler(50, 0, 0);
        var controller = camera.gameObject.AddComponent<CameaController>();
        (controller.Y_ZoomSpeedTouch, controller.Y_PanSpeedTouch, controller.Y_ZoomSpeedMouse) = (0.1f, 40, 50);
        (controller.Y_ZoomLimet, controller.Y_XLimet, controller.Y_YLimet) = (new float[] { 30, 80 }, new float[] { 0, 60 }, new float[] { -40, 10 });
        var fader = FaderFor();
        Go("PlayerState").AddComponent<PlayerState>().FaderTo = fader;
        Go("BuildManager").AddComponent<BuildManager>();
        Go("ParticleManager").AddComponent<ParticleManager>().ParticleSystems = Prefabs.Effects;
        // The player base at x = 0 has health 150 and the enemy base at x = 60 has 400. Each
        // base's own and foe tags are swapped relative to the other.
        var playerBase = Base("PlayerBase", 0, "Player", "Enemey", 150);
        var enemyBase = Base("EnemyBase", 60, "Enemey", "Player", 400);
        var waves = Go("WaveManager").AddComponent<WaveManager>();
        (waves.Y_PlayerBase, waves.Y_EnemeyBase, waves.Y_TimeBetweenWave) = (playerBase, enemyBase, 5);
        (waves.Y_PlayerPos, waves.Y_EnemeyPos) = (playerBase.transform, Go("EnemySpawn", null, 55).transform);
        // The number adds tanks: the first wave has 2 basic tanks in Level0 and 3 in Level1, and
        // the third wave has 1 or 2 flyers.
        waves.Y_Waves = new[]
        {
            Wave((Prefabs.Basic, 2 + number, 0.5f)),
            Wave((Prefabs.Hover, 2, 0.5f), (Prefabs.Basic, 1, 1)),
            Wave((Prefabs.Boss, 1, 1), (Prefabs.Flayer, 1 + number, 0.5f)),
        };

        var canvas = Go("Canvas");
        var nodeUi = Go("NodeUI").AddComponent<NodeUI>();
        // Spots are placed at x = 15, 25 and 35, z = 6, all sharing one NodeUI.
        for (int i = 1; i <= 3; i++) Spot(i, canvas, nodeUi);
        // The tank pad is at x = 6.
        var pad = Go("TankPad", null, 6).AddComponent<TankNode>();
        pad.gameObject.AddComponent<Renderer>();
        (pad.Y_EnemeyBass, pad.TankNodeMat0, pad.TankNodeMat1) = (enemyBase, Prefabs.Armed, Prefabs.Idle);
        ShopIn(canvas);

        // Each stat gets a Text and a bar Image. FullAmount and ZeroAmount are green and red.
        var hud = Go("HUD", canvas).AddComponent<UIManager>();
        (hud.FullAmount, hud.ZeroAmount) = (Color.green, Color.red);
        (hud.Y_MoneyText, hud.Y_MoneyAmountImage) = (Text(hud.gameObject, "MoneyText"), Image(hud.gameObject, "MoneyBar"));
        (hud.Y_PowerText, hud.Y_PowerAmountImage) = (Text(hud.gameObject, "PowerText"), Image(hud.gameObject, "PowerBar"));
        (hud.Y_TankDestroyedText, hud.Y_TankCountDestroyedImag) = (Text(hud.gameObject, "TanksText"), Image(hud.gameObject, "TanksBar"));
        (hud.Y_WaveText, hud.Y_WaveAmountImage) = (Text(hud.gameObject, "WaveText"), Image(hud.gameObject, "WaveBar"));
        (hud.Y_TimerText, hud.Y_TimerImage) = (Text(hud.gameObject, "TimeText"), Image(hud.gameObject, "TimeBar"));

        // The end panel starts inactive. Its background has a CanvasGroup, whose alpha show
        // prints.
        var end = Go("EndGame", canvas).AddComponent<EndGame>();
        end.EndGamePanel = Go("EndPanel", end.gameObject, active: false);
        end.BackGround = Go("EndBackground", end.EndGamePanel);
        end.BackGround.AddComponent<CanvasGroup>();
        var panel = end.BackGround;
        end.EndGameText = Text(panel, "EndTitle");
        (end.MoneyText, end.MoneyScroll, end.MoneyCheck) = (Text(panel, "EndMoneyText"), Image(panel, "EndMoneyBar"), Image(panel, "EndMoneyCheck"));
        (end.WaveText, end.WaveScroll, end.WaveCheck) = (Text(panel, "EndWaveText"), Image(panel, "EndWaveBar"), Image(panel, "EndWaveCheck"));
        (end.TankDestroyText, end.TankDestroyScroll, end.TankDestroyCheck) = (Text(panel, "EndTanksText"), Image(panel, "EndTanksBar"), Image(panel, "EndTanksCheck"));
        (end.TimeText, end.TimeScroll, end.TimeCheck) = (Text(panel, "EndTimeText"), Image(panel, "EndTimeBar"), Image(panel, "EndTimeCheck"));
        end.RetryButton = Button(panel, "EndRetryButton", end.ClickRetryButton);
        end.MenuButton = Button(panel, "EndMenuButton", end.ClickMenuButton);
        (end.FaderTo, end.ZeroColor, end.FullColor) = (fader, Color.red, Color.green);

        var pause = Go("PauseMenu", canvas).AddComponent<PauseMenu>();
        // The level's one fader is shared by PlayerState, EndGame and PauseMenu.
        pause._fader = fader;
        Button(canvas, "PauseButton", pause.ActivePauseMenuUI);
        // PauseUI and every sub-panel start inactive.
        pause.PauseMenuUI = Go("PauseUI", pause.gameObject, active: false);
        pause.PausePanel = Go("PausePanel", pause.PauseMenuUI);
        Button(pause.PausePanel, "ContinueButton", pause.ContenueButton);
        // RetryMenuButton and RetryNoButton both call RetryMenu.
        Button(pause.PausePanel, "RetryMenuButton", pause.RetryMenu);
        // ExitMenuButton and ExitNoButton both call ExitMenu.
        Button(pause.PausePanel, "ExitMenuButton", pause.ExitMenu);
        // SettingsMenuButton and SettingsBackButton both call EnabledSettingButton.
        Button(pause.PausePanel, "SettingsMenuButton", pause.EnabledSettingButton);
        pause.RetryPanel = Go("RetryPanel", pause.PauseMenuUI, active: false);
        Button(pause.RetryPanel, "RetryYesButton", pause.RetryButton);
        Button(pause.RetryPanel, "RetryNoButton", pause.RetryMenu);
        pause.ExitPanel = Go("ExitPanel", pause.PauseMenuUI, active: false);
        Button(pause.ExitPanel, "ExitYesButton", pause.MainMenu);
        Button(pause.ExitPanel, "ExitNoButton", pause.ExitMenu);
        pause.SettingPanel = Go("SettingPanel", pause.PauseMenuUI, active: false);
        // The pause menu gets its own Settings component, separate from the menu's, and both write
        // to Prefabs.Mixer.
        SettingsIn(pause.SettingPanel);
        Button(pause.SettingPanel, "SettingsBackButton", pause.EnabledSettingButton);
    }

    static Camera Shared()
    {
        var camera = Go("MainCamera").AddComponent<Camera>();
        // Tagged so it carries the MainCamera tag in each scene.
        camera.tag = "MainCamera";
        // Each scene creates its own EventSystem.
        Go("EventSystem").AddComponent<EventSystem>();
        return camera;
    }

    /// <summary>
    /// Volume and pitch are 1, and the name is taken from the clip.
    /// </summary>
    static Sound Sound(AudioClip clip, UnityEngine.Audio.AudioMixerGroup group) =>
        new Sound { AudioName = clip.name, _AudioClip = clip, Volume = 1, Pitch = 1, Mixer = group };

    static Fader FaderFor()
    {
        var fader = Go("Fader").AddComponent<Fader>();
        fader.ImageFader = Image(fader.gameObject, "FaderImage");
        // Linear curve from 0 at time 0 to 1 at time 1.
        fader.ImageCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        return fader;
    }

    static void SettingsIn(GameObject panel)
    {
        // Each call adds a new Settings component to the given panel.
        var settings = panel.AddComponent<Settings>();
        settings.VolumeController = Prefabs.Mixer;
        settings.MusicAudioSlider = Go("MusicSlider", panel).AddComponent<Slider>();
        settings.MusicAudioSlider.onValueChanged.AddListener(settings.SetMusicVolume);
        settings.SFXAudioSlider = Go("SFXSlider", panel).AddComponent<Slider>();
        settings.SFXAudioSlider.onValueChanged.AddListener(settings.SetSFXVolume);
        settings.QulityDrop = Go("QualityList", panel).AddComponent<Dropdown>();
        // The value is assigned before the listener is attached, so this first assignment cannot
        // reach SetQuality.
        settings.QulityDrop.value = QualitySettings.GetQualityLevel();
        settings.QulityDrop.onValueChanged.AddListener(settings.SetQuality);
        Button(panel, "ResetButton", settings.ResetOption);
    }

    /// <summary>
    /// The tuples are split into three parallel arrays that share an index. (Hover, 2, 0.5) and
    /// (Basic, 1, 1) give prefabs [Hover, Basic], counts [2, 1] and rates [0.5, 1].
    /// </summary>
    static Wave Wave(params (TankShopPrefabe tank, int count, float rate)[] entries) => new Wave
    {
        EnemeyPrefabe = entries.Select(e => e.tank.TankPrefabe).ToArray(),
        EnemeyCount = entries.Select(e => e.count).ToArray(),
        Enemeyrate = entries.Select(e => e.rate).ToArray(),
    };

    static GameObject Base(string name, float x, string own, string foe, float health)
    {
        var g = Go(name, null, x);
        g.tag = own;
        g.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        // Kinematic body, with a 4-unit box collider.
        g.AddComponent<Rigidbody>().isKinematic = true;
        var bass = g.AddComponent<Bass>();
        (bass.Y_BassStartHealth, bass.Y_TurretRang, bass.Y_BaseFireRate, bass.Y_PlayerTag, bass.Y_EnemeyTag) = (health, 12, 0.5f, own, foe);
        (bass.FireHole1, bass.FireHole2) = (Go("FireHole1", g, -1, 2).transform, Go("FireHole2", g, 1, 2).transform);
        (bass.Y_BulletPrefabe, bass.Y_HealthBar) = (Prefabs.Bullet, HealthBar(g));
        // Only bases add HealthBarRotation to their bars.
        bass.Y_HealthBar.AddComponent<HealthBarRotation>();
        return g;
    }

    static void Spot(int i, GameObject canvas, NodeUI nodeUi)
    {
        var g = Go("Spot" + i, null, 5 + 10 * i, 0, 6);
        g.AddComponent<Renderer>();
        g.AddComponent<Rigidbody>().isKinematic = true;
        var node = g.AddComponent<NodeManager>();
        // The collider and the NavMeshObstacle both start disabled.
        node.Y_BoxColliderTrager = g.AddComponent<BoxCollider>();
        node.Y_BoxColliderTrager.size = new Vector3(2, 2, 2);
        node.Y_BoxColliderTrager.enabled = false;
        node.Y_NavMashObstacle = g.AddComponent<UnityEngine.AI.NavMeshObstacle>();
        node.Y_NavMashObstacle.enabled = false;
        (node.NodeMat0, node.NodeMat1, node.PlayerTag, node.EnemeyTag, node.UnTag) = (Prefabs.Armed, Prefabs.Idle, "Player", "Enemey", "Untagged");
        (node.Y_HealthBar, node.Y_NodeUI) = (HealthBar(g), nodeUi);
        // Options panels are named Options1 to Options3 under the canvas, start inactive and start
        // with a y scale of 0.
        node.Y_EnabledOptionUI = Go("Options" + i, canvas, active: false);
        node.Y_EnabledOptionUI.transform.localScale = new Vector3(1, 0, 1);
        // The Sell and Upgrade buttons call the one shared NodeUI, not the spot itself.
        node.SellButton = Button(node.Y_EnabledOptionUI, "Sell" + i, nodeUi.SellTurret);
        node.SellText = Text(node.Y_EnabledOptionUI, "SellPrice" + i);
        node.UpgradeButton = Button(node.Y_EnabledOptionUI, "Upgrade" + i, nodeUi.TurretUpgrad);
        node.UpgradeText = Text(node.Y_EnabledOptionUI, "UpgradePrice" + i);
    }

    /// <summary>
    /// Pick makes "&lt;name&gt;Button" and Label makes an inactive "&lt;name&gt;Label" holding a
    /// Text. Shop field names are used as spelt.
    /// </summary>
    static void ShopIn(GameObject canvas)
    {
        var shop = Go("Shop", canvas).AddComponent<Shop>();
        (shop.Y_MinerTurret, shop.Y_PowerTurret, shop.Y_StanderdTurret, shop.Y_MissilLauncherTurret, shop.Y_LaserTurret) =
            (Prefabs.Miner, Prefabs.Power, Prefabs.Standard, Prefabs.Launcher, Prefabs.Laser);
        (shop.Y_BasicTank, shop.Y_HoverTank, shop.Y_BossTank, shop.Y_FlayerTank) = (Prefabs.Basic, Prefabs.Hover, Prefabs.Boss, Prefabs.Flayer);
        Button Pick(string name, Action pick) => Button(shop.gameObject, name + "Button", pick);
        GameObject Label(string name)
        {
            var label = Go(name + "Label", shop.gameObject, active: false);
            label.AddComponent<Text>();
            return label;
        }
        (shop.Y_MinerTurretButton, shop.Y_MinerTurretText) = (Pick("GoldMiner", shop.SetMinerTowerTurret), Label("GoldMiner"));
        (shop.Y_PowerTurretButton, shop.Y_PowerTurretText) = (Pick("PowerGenerator", shop.SetPowerTowerTurret), Label("PowerGenerator"));
        (shop.Y_StanderdTurretButton, shop.Y_StanderdTurretText) = (Pick("StanderdBullet", shop.SetStanderdTurret), Label("StanderdBullet"));
        (shop.Y_MissileTurretButton, shop.Y_MissileTurretText) = (Pick("MissilLauncher", shop.SetMissilLancherTurret), Label("MissilLauncher"));
        (shop.Y_LaserTurretButton, shop.Y_LaserTurretText) = (Pick("LaserTower", shop.SetLaserTurret), Label("LaserTower"));
        (shop.Y_BasicTankButton, shop.Y_BasicTankText) = (Pick("BasicTank", shop.SetBasicTank), Label("BasicTank"));
        (shop.Y_HovarTankButton, shop.Y_HovarTankText) = (Pick("HoverTank", shop.SetHoverTank), Label("HoverTank"));
        (shop.Y_BossTankButton, shop.Y_BossTankText) = (Pick("BossTank", shop.SetBossTank), Label("BossTank"));
        (shop.Y_FlayerTankButton, shop.Y_FlayerTankText) = (Pick("FlayerTank", shop.SetFlayerTank), Label("FlayerTank"));
    }
}
