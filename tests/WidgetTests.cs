/*
 * Drives the Widgets scene through text commands: Play loads the scene and runs the commands, Run
 * sends more to the same scene, and both return the text shown. The constructor routes Console
 * into the shared output writer for the life of the test object, and Dispose puts the saved writer
 * back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The Widgets scene: drag and drop between slots, world buttons and key events. The scene's
/// listeners print to the console, which these tests read with the host's output.
/// </summary>
public class WidgetTests : GameTest, IDisposable
{
    /// <summary>
    /// Kept so Dispose can restore it; without that, later tests would keep writing into this
    /// test's writer.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public WidgetTests()
    {
        // Listener prints then land in output, which the regex check near the end counts directly.
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    [Fact]
    public void ItemDraggedOntoEmptySlotLandsThere()
    {
        // The item is reparented under Empty, so its old path under Slot no longer resolves.
        string shown = Play("Widgets", "drag Widgets/Slot/Item Widgets/Empty", "wait 1", "show Widgets/Empty");
        Assert.Contains("Empty: dropped Item allowed False", shown);
        Assert.Contains("  Item image=item at (400, 500)", shown);
        Assert.Null(Find("Widgets/Slot/Item"));
    }

    [Fact]
    public void FullSlotSendsItemBackUnlessItAllowsMultiple()
    {
        // Full already holds one child, so the item goes back to Slot and Full keeps a count of 1.
        string shown = Play("Widgets", "drag Widgets/Slot/Item Widgets/Full", "wait 1", "show Widgets/Slot");
        Assert.Contains("Slot: dropped Item allowed False", shown);
        Assert.Contains("  Item image=item at (200, 500)", shown);
        Assert.Equal(1, Find("Widgets/Full").transform.childCount);

        // Once multiple objects are allowed, the same drop is kept and Full's child count goes
        // from 1 to 2.
        Find<DragNDropPlaceholder>("Widgets/Full").allowMultipleObjects = true;
        Assert.Contains("Full: dropped Item allowed False", Run("drag Widgets/Slot/Item Widgets/Full", "wait 1"));
        Assert.Equal(2, Find("Widgets/Full").transform.childCount);
    }

    [Fact]
    public void ItemDroppedOffAnySlotGoesBack()
    {
        // A drag given no target releases where the pointer was last put, here (900, 100).
        string shown = Play("Widgets", "pointer 900 100", "drag Widgets/Slot/Item", "wait 1", "show Widgets/Slot");
        Assert.Contains("Slot: dropped Item allowed False", shown);
        Assert.Contains("  Item image=item at (200, 500)", shown);
    }

    [Fact]
    public void SlotWithAllowedListTakesOnlyThoseObjects()
    {
        // Item is turned away by OnlyItem2 and returns to Slot, while Item2 from Full is accepted.
        string shown = Play("Widgets", "drag Widgets/Slot/Item Widgets/OnlyItem2", "wait 1", "drag Widgets/Full/Item2 Widgets/OnlyItem2", "wait 1");
        Assert.Contains("Slot: dropped Item allowed False", shown);
        Assert.Contains("OnlyItem2: dropped Item2 allowed True", shown);
        Assert.NotNull(Find("Widgets/Slot/Item"));
        Assert.NotNull(Find("Widgets/OnlyItem2/Item2"));
    }

    [Fact]
    public void SpriteDragsBetweenWorldSlots()
    {
        string shown = Play("Widgets", "drag Widgets/WorldSlot/Sprite Widgets/WorldSlot2", "wait 1", "pointer 100 100", "drag Widgets/WorldSlot2/Sprite", "wait 1", "show Widgets/WorldSlot2");
        // World sprites get pointer events only through a Physics2DRaycaster on the camera.
        Assert.NotNull(Find<Physics2DRaycaster>("Widgets/Camera"));
        Assert.Contains("  Sprite sprite=sprite at (4, -2)", shown);
        GameObject sprite = Find("Widgets/WorldSlot2/Sprite");
        // After the drop the collider is enabled and the scale is back to one, so the sprite can
        // be dragged again.
        Assert.True(sprite.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(Vector3.one, sprite.transform.localScale);
    }

    [Fact]
    public void WorldButtonSwapsSpriteOnPressAndBackOnClick()
    {
        string shown = Play("Widgets", "click Widgets/SwapButton");
        // Carriage returns are stripped so the "\n" between the two lines matches on any platform.
        Assert.Contains("down SwapButton sprite pressed scale 1\nclick SwapButton sprite normal scale 1", shown.Replace("\r", ""));
    }

    [Fact]
    public void DisabledWorldButtonIgnoresClick()
    {
        string shown = Play("Widgets", "click Widgets/DisabledButton", "show Widgets/DisabledButton");
        // The whole output is only the show line, so the click printed nothing; the button keeps
        // its normal sprite at half alpha.
        Assert.Equal("DisabledButton sprite=normal alpha=0.5 at (6, 2)", shown.Trim());
    }

    [Fact]
    public void WorldButtonTransitionsAndDisabledLook()
    {
        Play("Widgets");
        string shown = Run("click Widgets/ScaleButton").Replace("\r", "");
        Assert.Contains("down ScaleButton sprite normal scale 0.9\nclick ScaleButton sprite normal scale 1", shown);

        WorldButton swap = Find<WorldButton>("Widgets/SwapButton");
        // The handlers are called with null event data, as the scripted commands are not used
        // here.
        swap.OnPointerDown(null);
        swap.OnPointerExit(null);
        // Back over the button, the release clicks no more.
        swap.OnPointerClick(null);
        // Counts over every line printed during this test, not only Run's return value.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output.ToString(), "click SwapButton"));
        // Setting interactable swaps the sprite: "disabled" when false, "normal" again when true.
        swap.interactable = false;
        Assert.Equal("disabled", swap.spriteRenderer.sprite.name);
        swap.interactable = true;
        Assert.Equal("normal", swap.spriteRenderer.sprite.name);
    }

    [Fact]
    public void KeyFiresItsEventButNotWithCtrl()
    {
        // Space prints its own key line first and then the any-key line.
        Assert.Equal("key Space\nany key", Play("Widgets", "key Space").Replace("\r", "").Trim());
        // With Control held, nothing prints, not even the any-key line.
        Assert.Equal("", Run("key LeftControl+Space"));
    }

    [Fact]
    public void AnyKeyFiresForEveryKeyButNotForMouseButtons()
    {
        Assert.Equal("any key", Play("Widgets", "key B").Trim());
        // Mouse buttons and pointer moves print nothing.
        Assert.Equal("", Run("key Mouse0", "key Mouse1", "key Mouse2", "pointer 10 10"));
    }
}
