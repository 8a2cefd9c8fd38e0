/*
 * Drives the engine from typed text. Start loads a registered scene, runs one frame and reports
 * it; Run takes the first word of a line as the verb and the rest as its argument, turns it into
 * EngineHost calls, runs a frame after each input and then reports the scene. The only state kept
 * between calls is lastScene, so a scene change, whether from Start, a click or a wait, is printed
 * once. Errors and `show` listings go to the same writer as the scene reports.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: starts a scene, runs frames and turns typed commands into clicks, drags,
/// keys and pointer moves; `show` prints what the active objects display.
/// </summary>
public class Host
{
    private readonly TextWriter output;
    private string lastScene;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    public void Start(string scene)
    {
        // An unregistered name only prints a message; nothing loads and lastScene is left
        // unchanged.
        if (!EngineHost.HasScene(scene))
        {
            output.WriteLine("scene " + scene + " is not registered yet");
            return;
        }
        EngineHost.LoadScene(scene);
        // The frame runs before ReportScene compares names, so the name printed is whatever scene
        // is active after that frame.
        EngineHost.Frame();
        ReportScene();
    }

    /// <summary>
    /// Runs one command; false on quit.
    /// </summary>
    public bool Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless; a blank or all-space line gives no
        // words and returns true without running a frame.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // The trimmed line starts with the verb, so cutting its length off leaves the argument
        // with inner spaces kept: "  click Menu/Play " gives rest "Menu/Play".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "quit":
                return false;
            case "scene":
                output.WriteLine("scene " + EngineHost.ActiveScene);
                break;
            case "wait":
                // Invariant culture reads "0.5" with a dot on any system locale; an empty or
                // malformed number makes float.Parse throw out of Run.
                EngineHost.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(rest);
                break;
            case "click":
                // Find has already printed "no object at" for an unknown path, so the second
                // message appears only when a found object takes no click.
                GameObject target = Find(rest);
                if (target != null && !EngineHost.Click(target))
                {
                    output.WriteLine("nothing to click at " + rest);
                }
                // A frame runs even when the path was not found.
                EngineHost.Frame();
                break;
            // A bare "drag" fails this guard and falls to default as unknown; without a third word
            // the object is dragged with a null drop target.
            case "drag" when words.Length > 1:
                GameObject dragged = Find(words[1]);
                GameObject drop = words.Length > 2 ? Find(words[2]) : null;
                if (dragged != null)
                {
                    EngineHost.Drag(dragged, drop);
                }
                EngineHost.Frame();
                break;
            // Every '+'-separated name must parse as a KeyCode, ignoring case and spaces; if any
            // one fails the case does not match and the line is reported as unknown.
            case "key" when Array.TrueForAll(rest.Split('+'), k => Enum.TryParse(k.Trim(), true, out KeyCode _)):
                KeyCode[] keys = Array.ConvertAll(rest.Split('+'), k => (KeyCode)Enum.Parse(typeof(KeyCode), k.Trim(), true));
                // All keys go down, one frame sees them held together, then all go up before a
                // second frame, so "key LeftControl+S" holds the chord for exactly one frame.
                foreach (KeyCode key in keys) EngineHost.KeyDown(key);
                EngineHost.Frame();
                foreach (KeyCode key in keys) EngineHost.KeyUp(key);
                EngineHost.Frame();
                break;
            case "pointer":
                if (rest == "up")
                {
                    EngineHost.PointerUp();
                }
                else
                {
                    // The move comes before the press so the press lands at the new point; fewer
                    // than two numbers after "pointer" throws from the words index.
                    EngineHost.PointerMove(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                    EngineHost.PointerDown();
                }
                EngineHost.Frame();
                break;
            default:
                output.WriteLine("unknown command " + words[0] + " (click, drag, key, pointer, wait, show, scene, quit)");
                break;
        }
        // Every command but quit ends here, including unknown ones.
        ReportScene();
        return true;
    }

    void ReportScene()
    {
        if (EngineHost.ActiveScene != lastScene)
        {
            lastScene = EngineHost.ActiveScene;
            output.WriteLine("scene " + lastScene);
        }
    }

    GameObject Find(string path)
    {
        GameObject go = EngineHost.Find(path);
        if (go == null)
        {
            output.WriteLine("no object at " + path);
        }
        return go;
    }

    void Show(string path)
    {
        if (path.Length == 0)
        {
            foreach (GameObject root in EngineHost.GetRootObjects())
            {
                Show(root.transform, root.name, 0);
            }
            return;
        }
        GameObject go = Find(path);
        if (go != null)
        {
            Show(go.transform, path, 0);
        }
    }

    void Show(Transform transform, string path, int depth)
    {
        GameObject go = transform.gameObject;
        // Descent stops at any inactive object, so its whole subtree is left out.
        if (!go.activeSelf)
        {
            return;
        }
        // Two spaces of indent per level: a grandchild of the shown root gets four.
        StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
        Text text = go.GetComponent<Text>();
        if (text != null) line.Append(" text=\"").Append(text.text).Append('"');
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            line.Append(" image=").Append(image.sprite != null ? image.sprite.name : "none");
            if (!image.enabled) line.Append(" (disabled)");
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            line.Append(" sprite=").Append(sprite.sprite != null ? sprite.sprite.name : "none");
            Sprite shown = sprite.sprite;
            // A rect is printed only for a sprite that is unnamed or smaller than its texture: a
            // 10x40 rect on a 10x100 texture prints rect=10x40, while a named sprite covering its
            // whole 4x4 texture prints none.
            if (shown != null && shown.texture != null && (string.IsNullOrEmpty(shown.name) || shown.rect.width != shown.texture.width || shown.rect.height != shown.texture.height)) line.Append(" rect=").Append(Number(shown.rect.width)).Append('x').Append(Number(shown.rect.height));
            if (!sprite.enabled) line.Append(" (disabled)");
        }
        // When an object has both a Text and an Image, only the Text's alpha is reported here.
        Graphic graphic = (Graphic)text ?? image;
        if (graphic != null && graphic.color.a < 1) line.Append(" alpha=").Append(graphic.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        if (sprite != null && sprite.color.a < 1) line.Append(" alpha=").Append(sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group != null && group.alpha < 1) line.Append(" group-alpha=").Append(group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) line.Append(" slider=").Append(Number(slider.value)).Append(" (").Append(Number(slider.minValue)).Append("..").Append(Number(slider.maxValue)).Append(')');
        Selectable selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) line.Append(" (not interactable)");
        Vector3 position = transform.position;
        // The whole vector is compared but only x and y are printed, so an object offset only in z
        // prints "at (0, 0)".
        if (position != Vector3.zero) line.Append(" at (").Append(Number(position.x)).Append(", ").Append(Number(position.y)).Append(')');
        output.WriteLine(line.ToString());
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), path, depth + 1);
        }
    }

    /// <summary>
    /// "0.##" drops trailing zeros and rounds to two places: 2.0 gives "2", 1.256 gives "1.26".
    /// </summary>
    static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
