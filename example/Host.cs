// The host that plays the engine's part: it boots the game in "Menu", steps frames of 1/60 s and
// turns typed commands into the player's presses, clicks, drags and waits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Boot must run before Do. Do and Wait move the game forward only through Engine.Step, one fixed
/// Frame at a time.
/// </summary>
public static class Host
{
    /// <summary>
    /// Fixed step length. Wait rounds any duration to whole frames of this size, so 0.5 s gives 30
    /// steps.
    /// </summary>
    public const float Frame = 1f / 60f;
    /// <summary>
    /// Text shown as help by Do's default branch and by Program. The switch in Do does the
    /// dispatching, so this list and that switch must be kept in step by hand.
    /// </summary>
    public const string Commands = "press, set, click, drag, scroll, ad, wait, show, quit";

    public static void Boot()
    {
        // The engine is reset before assets are made and scenes registered. Prefabs.Create must
        // run before any scene builder runs, since the builders read its fields.
        Engine.Reset();
        Prefabs.Create();
        Engine.RegisterScene("Menu", Scenes.Menu);
        // Both levels use one builder, told apart only by the number passed in.
        Engine.RegisterScene("Level0", () => Scenes.Level(0));
        Engine.RegisterScene("Level1", () => Scenes.Level(1));
        SceneManager.LoadScene("Menu");
        // Two frames are stepped after the load, so the Menu scene has already been stepped before
        // the first command.
        Wait(2 * Frame);
    }

    public static void Wait(float seconds)
    {
        // The duration is rounded to frames: 0.01 s is 0.6 frames and gives 1 step, 0.005 s gives
        // 0, and a negative value gives none. The loop stops early once the engine reports a quit
        // request.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.QuitRequested; i++) Engine.Step(Frame);
    }

    /// <summary>Runs one command line; false once the game should end.</summary>
    public static bool Do(string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift word positions. Blank lines
        // and lines starting with # do nothing, return true and step no frame.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        // Parses with the invariant culture, so "0.5" reads the same everywhere. A missing or
        // non-numeric word throws, and Do does not catch it.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // The second word is looked up for every command, even where it is a number, as in drag or
        // wait. There is no target when the line has a single word.
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "press":
                var button = target?.GetComponent<Button>();
                if (button == null || !button.interactable) Engine.Output("no active, interactable button " + words.ElementAtOrDefault(1));
                else
                {
                    // The pointer is flagged as over the UI before the handler runs, so code that
                    // checks this flag sees a UI press. The click command sets the same flag to
                    // false.
                    EventSystem.PointerOverUI = true;
                    button.onClick.Invoke();
                }
                break;
            case "set":
                // The slider is tried first. A dropdown takes the value truncated to an int, so
                // 2.7 selects 2.
                if (target?.GetComponent<Slider>() is Slider slider) slider.value = Number(2);
                else if (target?.GetComponent<Dropdown>() is Dropdown list) list.value = (int)Number(2);
                else Engine.Output("no slider or list " + words.ElementAtOrDefault(1));
                break;
            case "click":
                if (target == null) Engine.Output("no active object " + words.ElementAtOrDefault(1));
                else
                {
                    EventSystem.PointerOverUI = false;
                    // Sent as a message, so every component on the target that has OnMouseDown
                    // receives it.
                    target.SendMessage("OnMouseDown");
                }
                break;
            // The arguments are x1 y1 x2 y2. One frame presses at the start, then ten frames move
            // in equal steps, so "drag 0 0 100 50" passes (10,5), (20,10) … (100,50).
            // MouseButtonDown is true only in the first frame, while MouseButtonHeld stays true
            // through all the moves.
            case "drag":
                (Input.mousePosition, Input.MouseButtonDown, Input.MouseButtonHeld) = (new Vector3(Number(1), Number(2), 0), true, true);
                Engine.Step(Frame);
                Input.MouseButtonDown = false;
                for (int i = 1; i <= 10; i++)
                {
                    Input.mousePosition = new Vector3(Number(1) + (Number(3) - Number(1)) * i / 10, Number(2) + (Number(4) - Number(2)) * i / 10, 0);
                    Engine.Step(Frame);
                }
                // The button is released after the tenth move. The Step at the end of Do is the
                // frame that sees the release.
                Input.MouseButtonHeld = false;
                break;
            case "scroll":
                // The wheel value lasts for exactly one frame and is then cleared.
                Input.ScrollWheel = Number(1);
                Engine.Step(Frame);
                Input.ScrollWheel = 0;
                break;
            case "ad":
                // The name is parsed ignoring case, and an unknown name throws. This only sets how
                // the next ad ends; the shared Step below still runs.
                Advertisement.NextResult = Enum.Parse<ShowResult>(words[1], true);
                break;
            case "wait":
                Wait(Number(1));
                // Returns straight away, without the extra frame the other commands get.
                return !Engine.QuitRequested;
            case "show":
                // "show NAME" prints each object with that name; plain "show" prints each object
                // with no parent, together with its tree.
                foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => words.Length > 1 ? t.name == words[1] : t.parent == null))
                    Show(t, "");
                break;
            case "quit":
                // Returns false without stepping a frame, which ends Program's read loop.
                return false;
            default:
                Engine.Output("commands: " + Commands);
                // An unknown command prints the help text and steps no frame.
                return true;
        }
        // Every command that reaches this point, including a press that found no button, is
        // followed by one frame.
        Engine.Step(Frame);
        return !Engine.QuitRequested;
    }

    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        // Each entry is null when there is nothing to report, so an untagged object at the origin
        // with only a Text "Hi" prints as `Name, "Hi"`.
        var parts = new[]
        {
            g.tag == "Untagged" ? null : "tag " + g.tag,
            t.position.sqrMagnitude == 0 ? null : "at " + t.position,
            g.GetComponent<Text>() is Text text ? "\"" + text.text.Replace("\n", "\\n") + "\"" : null,
            g.GetComponent<Button>() is Button b ? (b.interactable ? "button" : "button (not interactable)") : null,
            g.GetComponent<Image>() is Image image ? string.Format("image fill {0:0.##} {1}{2}", image.fillAmount, image.color, image.enabled ? "" : " (hidden)") : null,
            g.GetComponent<Slider>() is Slider s ? "slider " + s.value : null,
            g.GetComponent<Dropdown>() is Dropdown d ? "list " + d.value : null,
            g.GetComponent<CanvasGroup>() is CanvasGroup c ? "alpha " + c.alpha.ToString("0.##") : null,
            g.GetComponent<Camera>() is Camera cam ? "field of view " + cam.fieldOfView : null,
            g.GetComponent<Renderer>() is Renderer r ? "material " + r.material + (r.enabled ? "" : " (hidden)") : null,
        };
        // Newlines in texts are escaped earlier, so each object stays on one output line.
        Engine.Output(indent + g.name + string.Concat(parts.Where(p => p != null).Select(p => ", " + p)));
        // Children are indented two spaces per level. Children that are not activeSelf are skipped
        // together with their whole subtree.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
    }
}
