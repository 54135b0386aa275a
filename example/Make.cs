// The host's helpers for building scenes and prefabs in code, as the engine's editor would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    public static Text Text(GameObject parent, string name) => Go(name, parent).AddComponent<Text>();

    public static Image Image(GameObject parent, string name, bool enabled = true)
    {
        var image = Go(name, parent).AddComponent<Image>();
        image.enabled = enabled;
        return image;
    }

    public static Button Button(GameObject parent, string name, Action onClick)
    {
        var button = Go(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A bar that HealthBarManager fills, above its owner.</summary>
    public static GameObject HealthBar(GameObject owner)
    {
        var bar = Go("HealthBar", owner, 0, 3, 0);
        bar.AddComponent<HealthBarManager>().HealthBarAmount = Image(bar, "Fill");
        return bar;
    }
}
