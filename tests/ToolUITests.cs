/*
 * Exercises the Tool.UI widgets in the scene: the one- and two-button message box, a sticker that
 * follows a target, drag and drop with its glide back, drags forwarded from list items and the
 * fixed-size layout list. Boxes are opened in code and clicked through Do. A closed box is
 * destroyed, which Unity's overloaded == reports as null, while a box only disabled and enabled
 * again survives with its text and listeners cleared.
 */
using System;
using System.Linq;
using Tool.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolUITests : SceneTest
{
    [Fact]
    public void OneButtonBoxShowsItsTextCallsBackAndCloses()
    {
        var box = Get<UIBaseMessageBox>("MessageBox");
        bool clicked = false;
        box.OpenMessageBox("Saved", "OK", () => clicked = true);
        Assert.Equal(("Saved", "OK"), (Get<Text>("Text").text, Find("Button1").GetComponentInChildren<Text>().text));
        // The one-button form hides the second button.
        Assert.False(Find("Button2").activeSelf);
        Do("click Button1");
        Assert.True(clicked);
        // Unity's == treats a destroyed object as null, so this proves the click destroyed the
        // box.
        Assert.True(box == null);
    }

    [Fact]
    public void TwoButtonModalBoxHidesObjectsUntilAButtonClosesIt()
    {
        var box = Get<UIBaseMessageBox>("MessageBox");
        bool yes = false;
        box.OpenMessageBoxTmp("Sure?", "Yes", "No", () => yes = true, null, true, new[] { Find("Movable") });
        var canvas = Find("Main Canvas").transform;
        // The box becomes the canvas's last child, so it is drawn over the other UI.
        Assert.Same(box.transform, canvas.GetChild(canvas.childCount - 1));
        Assert.False(Find("Movable").activeSelf);
        Do("click Button2");
        // Button2 carries the null callback, so nothing runs and the first callback must not fire.
        Assert.False(yes);
        Assert.True(box == null);
        Assert.True(Find("Movable").activeSelf);
    }

    [Fact]
    public void DisabledBoxForgetsItsTextAndListeners()
    {
        var box = Get<UIBaseMessageBox>("MessageBox");
        bool clicked = false;
        box.OpenMessageBox("Saved", "OK", () => clicked = true);
        // Disabling clears the text and the button listeners, so the later click calls nothing and
        // does not destroy the box.
        Do("call MessageBox SetActiveUI false", "call MessageBox SetActiveUI true", "click Button1");
        Assert.Equal("", Get<Text>("Text").text);
        Assert.False(clicked);
        Assert.True(box != null);
    }

    [Fact]
    public void StickerFollowsItsTargetPlusTheOffset()
    {
        var sticker = (RectTransform)Find("Sticker").transform;
        Assert.Equal(new Vector2(300, 240), sticker.anchoredPosition);
        Do("set Target position 100,50,0");
        // Target at (100, 50) puts the sticker at (100, 90): the offset adds 40 to y.
        Assert.Equal(new Vector2(100, 90), sticker.anchoredPosition);
        Do("set Sticker attachedObject -");
        // With no target the offset alone is used, giving (0, 40).
        Assert.Equal(new Vector2(0, 40), sticker.anchoredPosition);
    }

    [Fact]
    public void DropOnAnObjectDestroysTheSourceAndOnNothingGlidesBack()
    {
        Do("drag Movable 400 -100");
        // Scene.Find throws for a name no longer in the scene, so this proves the source was
        // destroyed.
        Assert.Throws<ArgumentException>(() => Find("Movable"));
        Assert.Null(GameObject.Find("draggingImage"));

        Scene.Build();
        // Five steps of returnSpeed away: the last one lands on the source.
        Do("drag Movable 250 100");
        // During the glide the source stays hidden and the copy named draggingImage exists.
        Assert.False(Find("Movable").activeSelf);
        Assert.NotNull(GameObject.Find("draggingImage"));
        Do("wait 0.2");
        // After 0.2 s the glide has ended: the source shows again and the copy is removed.
        Assert.True(Find("Movable").activeSelf);
        Assert.Null(GameObject.Find("draggingImage"));

        // Speed 0 does not glide: the source comes back at once.
        Scene.Build();
        Do("set Movable returnSpeed 0", "drag Movable 250 100", "wait 0.02");
        Assert.True(Find("Movable").activeSelf);
        Assert.Null(GameObject.Find("draggingImage"));
    }

    [Fact]
    public void ForwardedDragHandsEventsOnAndCopiesOnlyAfterTheDelay()
    {
        Do("drag Item1 250 100");
        // The drag is handed on to the list handle, which shows its pressed sprite, but without
        // the delay no copy is made.
        Assert.Equal("pressed", Get<Image>("ListHandle").sprite.name);
        Assert.Null(GameObject.Find("draggingImage"));
        Assert.True(Find("Item1").activeSelf);
        // The extra value lets the drag run past the delay, so the copy appears and Item1 is
        // hidden.
        Do("drag Item1 250 100 100");
        Assert.NotNull(GameObject.Find("draggingImage"));
        Assert.False(Find("Item1").activeSelf);
    }

    [Fact]
    public void ListSizesToItsItemsAndTellsThemOfCountChanges()
    {
        var list = Get<UILayoutGroupFixedElementSize>("List");
        var rect = (RectTransform)list.transform;
        var animator = Get<Animator>("Item1");
        int changes = 0;
        list.onChildCountChanged.AddListener(() => changes++);
        // Padding 5 and 5, three items of 40, spacing 10.
        Assert.Equal(new Vector2(200, 150), rect.sizeDelta);
        // Item centres sit 50 apart, that is 40 plus the spacing of 10, around 0.
        Assert.Equal(new[] { 50f, 0f, -50f }, new[] { "Item1", "Item2", "Item3" }.Select(n => ((RectTransform)Find(n).transform).anchoredPosition.y));
        Do("call Item1 ReturnToIdle", "call Item3 SetActive false");
        // Hiding Item3 fires the event once and gives 5 + 2 * 40 + 10 + 5 = 100; ReturnToIdle left
        // Item1's ParentChanged false.
        Assert.Equal((1, 100f, false), (changes, rect.sizeDelta.y, animator.GetBool("ParentChanged")));
        Do("call Item3 SetActive true");
        // Showing it again fires a second change and sets ParentChanged on Item1.
        Assert.Equal((2, 150f, true), (changes, rect.sizeDelta.y, animator.GetBool("ParentChanged")));
        Do("wait 0.5", "call Item3 SetActive false", "call Item3 SetActive true");
        // A count change after half a second restarts Item1's animation at normalized time 0.
        Assert.Equal(0, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);

        Do("set List itemWidth 60", "set List IsVertical false");
        Assert.Equal(200, rect.sizeDelta.x);
    }
}
