/*
 * Checks the camera's drag, wheel and touch controls, the audio manager across scene loads, timed
 * particle effects and the scene fader. Input comes from host commands or from touches written
 * straight to Input.touches, with one host frame per touch step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PresentationTests : GameTest
{
    [Fact]
    public void The_camera_pans_on_drag_and_zooms_on_the_wheel_within_its_limits_and_not_while_paused()
    {
        Play();
        var camera = Get<Camera>("MainCamera");
        Do("drag 960 540 760 540", "scroll 0.2");
        // A 200 px drag to the left moves x to 34.17 and a 0.2 wheel step sets the field of view
        // to 50; Close compares within 0.01.
        Assert.Equal((34.17f, 50f), (camera.transform.position.x, camera.fieldOfView), new Close());
        Do("drag 1920 1080 0 0", "scroll -1");
        // An oversized drag and wheel step clamp at x 60, z 10 and a field of view of 80.
        Assert.Equal((60f, 10f, 80f), (camera.transform.position.x, camera.transform.position.z, camera.fieldOfView));
        Do("press PauseButton", "drag 960 540 0 540", "scroll 1");
        // While paused, drag and wheel leave the camera as it was.
        Assert.Equal((60f, 80f), (camera.transform.position.x, camera.fieldOfView));
    }

    [Fact]
    public void On_touch_one_finger_pans_and_two_fingers_pinch()
    {
        Play();
        var camera = Get<Camera>("MainCamera");
        Input.touchSupported = true;
        void Touches(params Touch[] touches) { Input.touches = touches; Wait(Host.Frame); }
        Touches(new Touch { position = new Vector2(960, 540), phase = TouchPhase.Began });
        Touches(new Touch { position = new Vector2(760, 540), phase = TouchPhase.Moved });
        // A one-finger move of 200 px pans as far as the mouse drag did.
        Assert.Equal(34.17f, camera.transform.position.x, 2);
        // Two fingers 100 px apart, then 300 px apart, must bring the field of view to 40.
        Touches(new Touch { position = new Vector2(900, 540) }, new Touch { position = new Vector2(1000, 540), fingerId = 1 });
        Touches(new Touch { position = new Vector2(800, 540) }, new Touch { position = new Vector2(1100, 540), fingerId = 1 });
        Assert.Equal(40f, camera.fieldOfView, 2);
    }

    [Fact]
    public void One_audio_manager_survives_scene_loads_unknown_sounds_are_ignored_and_music_wraps_round()
    {
        Play();
        Do("press PauseButton", "press ExitMenuButton", "press ExitYesButton", "wait 1.5");
        // After the return to the menu exactly one AudioManager exists.
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        AudioManager.InstanceAudio.PlaySound("NoSuchSound");
        // The log is cleared after the unknown sound; the first two music lines in the next 40 s
        // must be Music2 then Music1, so the track list wraps back to its start.
        Log.Clear();
        Wait(40);
        Assert.Equal(new[] { "sound: Music2", "sound: Music1" }, Log.FindAll(line => line.Contains("Music")).GetRange(0, 2).ToArray());
    }

    [Fact]
    public void A_named_effect_appears_at_the_object_for_3_s_and_an_unknown_name_does_nothing()
    {
        Play();
        var particles = Object.FindObjectOfType<ParticleManager>();
        var spot = Find("Spot2");
        // Counting transforms before and after shows that an unknown effect name creates nothing.
        int before = Object.FindObjectsOfType<Transform>().Length;
        particles.PlayParticalSystem("NoSuchEffect", spot);
        Assert.Equal(before, Object.FindObjectsOfType<Transform>().Length);
        particles.PlayParticalSystem("BuildFBX", spot);
        Assert.Equal(spot.transform.position, Find("BuildFBX(Clone)").transform.position);
        // The effect must still exist at 2.9 s and be gone by 3.1 s.
        Wait(2.9f);
        Assert.NotNull(Find("BuildFBX(Clone)"));
        Wait(0.2f);
        Assert.Null(Find("BuildFBX(Clone)"));
    }

    [Fact]
    public void Scenes_fade_in_from_black_and_a_scene_change_fades_to_black_before_loading()
    {
        // Just after boot the fader is almost opaque and must be clear after 1.1 s.
        Assert.True(Get<Image>("FaderImage").color.a > 0.9f);
        Wait(1.1f);
        Assert.Equal(0f, Get<Image>("FaderImage").color.a);
        Do("press LevelsButton", "wait 0.5", "press PlayButton", "wait 0.5");
        // Halfway through the fade-out the alpha is near 0.5, and the new scene opens dark.
        Assert.InRange(Get<Image>("FaderImage").color.a, 0.4f, 0.6f);
        Wait(0.6f);
        Assert.Equal("Level0", SceneManager.GetActiveScene().name);
        Assert.True(Get<Image>("FaderImage").color.a > 0.9f);
    }

    class Close : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.01f && System.Math.Abs(a.Item2 - b.Item2) < 0.01f;
        /// <summary>
        /// A constant hash puts every pair in one bucket, so matching falls to Equals with its 0.01
        /// tolerance.
        /// </summary>
        public int GetHashCode((float, float) a) => 0;
    }
}
