using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers for making a scene's objects in code, as the editor's scene files would hold them.
/// </summary>
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, bool active = true) => Obj(name, parent.transform, active);

    /// <summary>Marks the panel as covering the screen: while it is up, taps reach only its own buttons.</summary>
    public static GameObject Cover(GameObject panel)
    {
        panel.AddComponent<CoveringPanel>();
        return panel;
    }

    /// <summary>A template that is never in the scene; its children are made with Obj under it.</summary>
    public static GameObject Prefab(string name, string tag = "Untagged", string sprite = null)
    {
        GameObject go = Engine.Prefab(name);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>().sprite = Spr(sprite ?? name);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static BoxCollider2D Box(GameObject go, float width = 1f, float height = 1f) => Add<BoxCollider2D>(go, b =>
    {
        b.size = new Vector2(width, height);
        b.isTrigger = true;
    });

    public static Text Label(GameObject parent, string name, bool active = true) => Obj(name, parent, active).AddComponent<Text>();

    public static Image Img(GameObject parent, string name, string sprite = null, bool active = true)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = sprite == null ? null : Spr(sprite);
        return image;
    }

    /// <summary>A scene button, named after the one method it calls.</summary>
    public static Button Btn(GameObject parent, string name, UnityAction click, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    /// <summary>Open&lt;field&gt; and Close&lt;field&gt; buttons that only show or hide a panel.</summary>
    public static void OpenClose(GameObject parent, GameObject panel, string field, bool open = false, bool close = true)
    {
        string title = char.ToUpperInvariant(field[0]) + field.Substring(1);
        if (open)
        {
            Btn(parent, "Open" + title, () => panel.SetActive(true));
        }
        if (close)
        {
            Btn(panel, "Close" + title, () => panel.SetActive(false));
        }
    }

    public static Slider Bar(GameObject parent, string name) => Obj(name, parent).AddComponent<Slider>();

    public static GameObject[] Stars(GameObject parent, string list, int count) =>
        Enumerable.Range(0, count).Select(i => Img(parent, list + "[" + i + "]", "star").gameObject).ToArray();

    /// <summary>A blank placeholder sprite.</summary>
    public static Sprite Spr(string name) => new Sprite(name, new Vector2(1, 1));

    public static List<Sprite> Sprites(string list, int count) => Enumerable.Range(0, count).Select(i => Spr(list + "[" + i + "]")).ToList();

    public static List<ArraySprite> Table(string list, int rows, int columns) => Enumerable.Range(0, rows)
        .Select(i => new ArraySprite { listSprite = Sprites(list + "[" + i + "]", columns).ToArray() }).ToList();

    /// <summary>The default game data in src/Data, as the inspector holds it.</summary>
    public static T Data<T>(string file) => JsonUtility.FromJson<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
}
