/*
 * Builds the widget test scene under one root: an orthographic main camera, drag-and-drop slots in
 * UI and world space, world buttons with each transition, and key events, each reporting to the
 * console. WidgetSlot and WidgetButton give every slot and button the shared setup and a printing
 * listener. BuildWidgets then adjusts single instances, such as the allowed list of one slot or
 * the sprites of one button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The stand-alone UI pieces, one each: UI slots (one holding Item, an empty one, a full one
    /// holding Item2, one taking only Item2), a sprite in a world slot beside an empty one, two
    /// world buttons (SpriteSwap; Scale) and a disabled one, and two key events (Space; any key). The
    /// listeners print what they receive.
    /// </summary>
    public static void BuildWidgets()
    {
        GameObject root = Root("Widgets");
        GameObject cam = Obj("Camera", root);
        cam.tag = "MainCamera";
        Add<Camera>(cam).orthographic = true;
        cam.transform.position = new Vector3(0, 0, -10);

        DragNDropPlaceholder slot = WidgetSlot(Image("Slot", root.transform).gameObject, 200, 500);
        Add<DragNDropObject>(Image("Item", slot.transform, Sprite("item")).gameObject);
        WidgetSlot(Image("Empty", root.transform).gameObject, 400, 500);
        DragNDropPlaceholder full = WidgetSlot(Image("Full", root.transform).gameObject, 600, 500);
        DragNDropObject item2 = Add<DragNDropObject>(Image("Item2", full.transform, Sprite("item2")).gameObject);
        // Unlike every other slot, whose list WidgetSlot leaves empty, this one keeps only item2
        // in its allowed list and turns on onlyAllowedObjects.
        DragNDropPlaceholder only = WidgetSlot(Image("OnlyItem2", root.transform).gameObject, 800, 500);
        only.onlyAllowedObjects = true;
        only.allowedObjects = new[] { item2 };

        // The world slots and the sprite they hold get BoxCollider2D components, which the UI
        // images above do not.
        DragNDropPlaceholder worldSlot = WidgetSlot(Obj("WorldSlot", root), -4, -2);
        Add<BoxCollider2D>(worldSlot.gameObject);
        GameObject sprite = Obj("Sprite", worldSlot);
        Add<SpriteRenderer>(sprite).sprite = Sprite("sprite");
        Add<BoxCollider2D>(sprite);
        Add<DragNDropObject>(sprite);
        Add<BoxCollider2D>(WidgetSlot(Obj("WorldSlot2", root), 4, -2).gameObject);

        WorldButton swap = WidgetButton("SwapButton", root, WorldButton.Transition.SpriteSwap, -2);
        swap.pressedSprite = Sprite("pressed");
        swap.disabledSprite = Sprite("disabled");
        WidgetButton("ScaleButton", root, WorldButton.Transition.Scale, 2);
        WidgetButton("DisabledButton", root, WorldButton.Transition.Scale, 6).interactable = false;

        KeyboardKeyEvent space = Add<KeyboardKeyEvent>("SpaceKey", root);
        space.keyCode = KeyCode.Space;
        space.onKeyPresssed.AddListener(() => Console.WriteLine("key Space"));
        KeyboardKeyEvent any = Add<KeyboardKeyEvent>("AnyKey", root);
        any.anyKey = true;
        any.onKeyPresssed.AddListener(() => Console.WriteLine("any key"));

        root.SetActive(true);
    }

    static DragNDropPlaceholder WidgetSlot(GameObject go, float x, float y)
    {
        // The same helper places UI images (x 200 to 800, y 500) and world objects (x -4 and 4, y
        // -2), so the values go unchanged into transform.position with z 0.
        go.transform.position = new Vector3(x, y, 0);
        DragNDropPlaceholder slot = Add<DragNDropPlaceholder>(go);
        // Each slot starts with an empty allowed list. Its listener prints the slot's name, the
        // dropped item's name and the allowed flag it receives.
        slot.allowedObjects = new DragNDropObject[0];
        slot.onItemDropped.AddListener((item, allowed) => Console.WriteLine(go.name + ": dropped " + item.name + " allowed " + allowed));
        return slot;
    }

    static WorldButton WidgetButton(string name, GameObject root, WorldButton.Transition transition, float x)
    {
        GameObject go = Obj(name, root);
        go.transform.position = new Vector3(x, 2, 0);
        SpriteRenderer renderer = Add<SpriteRenderer>(go);
        renderer.sprite = Sprite("normal");
        Add<BoxCollider2D>(go);
        WorldButton button = Add<WorldButton>(go);
        button.transition = transition;
        // Both listeners print the renderer's current sprite name and the x scale, so the output
        // shows the SpriteSwap or Scale transition at press and at click.
        button.onDown.AddListener(b => Console.WriteLine("down " + b.name + " sprite " + renderer.sprite.name + " scale " + b.transform.localScale.x));
        button.onClick.AddListener(b => Console.WriteLine("click " + b.name + " sprite " + renderer.sprite.name + " scale " + b.transform.localScale.x));
        return button;
    }
}
