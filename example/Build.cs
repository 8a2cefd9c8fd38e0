using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: objects, labels, images, buttons and blank placeholder
/// sprites (there is no art). A scene is built under an inactive root and then activated, so the
/// components wake with their inspector values already set, as in Unity.
/// </summary>
public static class Build
{
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Obj(string name, Component parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent.transform, active);
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    public static T Add<T>(string name, Component parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Obj(name, parent.transform, active).AddComponent<T>();
    }

    public static Sprite Sprite(string name)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    public static Sprite[] Sprites(params string[] names)
    {
        return Array.ConvertAll(names, Sprite);
    }

    public static Text Label(string name, Component parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static Image Image(string name, Component parent, Sprite sprite = null)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = sprite;
        return image;
    }

    public static Button Button(string name, Component parent, UnityAction onClick = null, Sprite sprite = null)
    {
        Button button = Image(name, parent, sprite).gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static Slider Slider(string name, Component parent, float min = 0, float max = 1)
    {
        Slider slider = Add<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>
    /// A popup panel, closed (its object inactive) until opened.
    /// </summary>
    public static T Popup<T>(string name, Component parent) where T : PopupPanel
    {
        return Add<T>(name, parent, false);
    }
}
