// The player's small helpers for building scene objects in code, as a scene file would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Tag and layer are set in the initializer, before any parenting; with no parent the object
    /// stays at the scene root with its default pose, otherwise Under moves it to the parent's
    /// origin.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        return parent == null ? go : go.Under(parent);
    }

    // a child starts at its parent's place, as in a scene file
    static GameObject Under(this GameObject go, GameObject parent)
    {
        // Setting transform.parent keeps the world pose, so the local values are reset only after
        // it; resetting them first would leave the child where it was in the world instead of at
        // its parent's origin.
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// The angle is a turn around y only, so any x or z tilt set earlier is lost, which is why a
    /// caller that needs a tilt sets it after At.
    /// </summary>
    public static GameObject At(this GameObject go, float x, float y, float z, float angle = 0)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localEulerAngles = new Vector3(0, angle, 0);
        return go;
    }

    public static GameObject Hidden(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    public static GameObject Panel(string name, GameObject parent = null)
    {
        // The RectTransform is given at creation so that Place can cast transform; Place on an
        // object from Make would throw InvalidCastException.
        var go = new GameObject(name, typeof(RectTransform));
        return parent == null ? go : go.Under(parent);
    }

    public static GameObject Place(this GameObject go, float x, float y, float width, float height)
    {
        var rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return go;
    }

    public static Text Label(string name, GameObject parent) => Panel(name, parent).Add<Text>();

    public static Button Button(string name, GameObject parent, Action onClick)
    {
        var go = Panel(name, parent);
        go.Add<Image>();
        var button = go.Add<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static Scrollbar Slider(string name, GameObject parent, Action onChange)
    {
        var bar = Panel(name, parent).Add<Scrollbar>();
        // The scrollbar's new value is dropped, so onChange takes no argument.
        bar.onValueChanged.AddListener(v => onChange());
        return bar;
    }

    public static T Box<T>(this GameObject go, float x, float y, float z, bool trigger = false) where T : BoxCollider
    {
        var box = go.Add<T>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    public static AudioSource Audio(this GameObject go) => go.Add<AudioSource>();
}
