/*
 * Checks the audio manager's layered main theme and one-shot sounds, the speech bubble, the
 * button's pointer-state sprites and the Effects image's rotation, scaling, colour and fade. Each
 * test drives the freshly built scene through Do script lines and reads the results back from the
 * scene's components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AudioAndEffectTests : SceneTest
{
    [Fact]
    public void MainThemeStartsThreeLayersAndRestartsIdleOnes()
    {
        // Select passes each name to Get in turn, so the array keeps the Theme1 to Theme3 order
        // that the index checks below rely on.
        var themes = new[] { "Theme1", "Theme2", "Theme3" }.Select(Get<AudioSource>).ToArray();
        Assert.Equal(new[] { true, false, false }, themes.Select(t => t.isPlaying));
        Do("wait 2");
        Assert.True(themes[1].isPlaying);
        Assert.False(themes[2].isPlaying);
        // Steps single frames until the third layer starts, capped at nine seconds of game time,
        // so a layer that never starts fails the range check instead of hanging the test.
        while (!themes[2].isPlaying && Time.time < 9)
            Engine.Frame();
        Assert.InRange(Time.time, 4f, 8.05f);
        // Theme1's 3 s part ended long ago: the loop's first look restarted it with a part.
        Assert.Equal(0, themes[0].time);
        // The restarted clip must come from the manager's mainThemeParts list.
        Assert.Contains(themes[0].clip, Get<GameAudioManager>("GameAudioManager").mainThemeParts);
    }

    [Fact]
    public void PlayMethodsPlayAnIdleSourceAndNoneWhenAllAreBusy()
    {
        var miss = Get<AudioSource>("Miss");
        Do("call GameAudioManager PlayMiss");
        Assert.True(miss.isPlaying);
        // Half a second later the source is still busy, so the second call must not restart it and
        // its play position stays past 0.5.
        Do("wait 0.5", "call GameAudioManager PlayMiss");
        Assert.True(miss.time > 0.5f);
    }

    [Fact]
    public void BubbleTiltsAndPicksAnAnimationWhenShownAndResetsWhenDisabled()
    {
        var animator = Get<Animator>("Bubble");
        Assert.False(Find("Bubble").activeSelf);
        Do("call Bubble SetActive true");
        float tilt = Find("Tilt").transform.rotation.eulerAngles.z;
        // Euler angles read back in 0 to 360, so a tilt of -5 reads as 355; the check accepts 350
        // up to 360 and 0 to 9.
        Assert.True(tilt <= 9 || tilt >= 350, "tilt " + tilt);
        Assert.InRange(animator.GetInteger("AnimID"), 0, 2);
        // Disable resets AnimID to -1 as well as hiding the bubble.
        Do("call Bubble Disable");
        Assert.Equal(-1, animator.GetInteger("AnimID"));
        Assert.False(Find("Bubble").activeSelf);
    }

    [Fact]
    public void ButtonShowsTheSpriteOfEachPointerState()
    {
        var image = Get<Image>("Play");
        Assert.Equal("normal", image.sprite.name);
        // Up returns to normal even while the pointer is still over the button.
        Assert.Equal(new[] { "hovered", "pressed", "normal", "hovered", "normal" },
            new[] { "enter", "down", "up", "enter", "exit" }.Select(kind => { Do("pointer " + kind + " Play"); return image.sprite.name; }));
    }

    [Fact]
    public void AMissingButtonSpriteKeepsTheCurrentOneAndWarns()
    {
        // The - value clears the hovered sprite, so entering finds no sprite for that state.
        Do("set Play hovered -", "pointer enter Play");
        Assert.Equal("normal", Get<Image>("Play").sprite.name);
        Assert.Contains("Warning: Play: No image for hover-state set.", log.ToString());
    }

    [Fact]
    public void EffectsRotateScaleColourAndFade()
    {
        var effects = Find("Effects").transform;
        var image = Get<Image>("Effects");
        Do("set Effects randomZrotation true", "set Effects rotationSpeed 90", "set Effects rotationDirection Right",
            "set Effects ScaleUp true", "set Effects scaleUpEndSize 2", "call Effects SetActive true");
        // Start's random angle, then one frame of 90 degrees a second.
        float start = effects.rotation.eulerAngles.z;
        Assert.True(Math.Abs(start - 1.8f) > 0.01f);
        Do("wait 0.5");
        Assert.InRange(effects.localScale.x, 0.9f, 1.2f);
        Do("wait 1");
        // By 1.5 s the scale has reached scaleUpEndSize and stays there.
        Assert.Equal(new Vector3(2, 2, 2), effects.localScale);
        // Adding 360 before the modulo keeps the turn positive after wrapping: start 300 and now
        // 78.6 gives (78.6 - 300 + 360) % 360 = 138.6.
        Assert.InRange((effects.rotation.eulerAngles.z - start + 360) % 360, 138.5f, 138.7f);

        Do("call Effects StartColorPingPong", "wait 0.98");
        Assert.True(image.color.g < 0.1f);
        Do("call Effects StopColorPingPong");
        Assert.Equal(Color.white, image.color);

        Do("call Effects CrossFadeAlphaInImage 0 1", "wait 0.5");
        Assert.InRange(image.alpha, 0.4f, 0.6f);
        Do("wait 0.5");
        Assert.Equal(0, image.alpha);

        // With rotationSpeed 0 only RotateImageInZ turns the image; 260 to 270 is -100 to -90 read
        // modulo 360.
        Do("set Effects rotationSpeed 0", "call Effects ResetRotateImage", "call Effects RotateImageInZ 90", "wait 1");
        Assert.InRange(effects.rotation.eulerAngles.z, 260, 270);
        Do("call Effects ResetRotateImage", "wait 0.1");
        Assert.Equal(Vector3.zero, effects.rotation.eulerAngles);

        // Ping-pong grows to endSize in a second, then shrinks back.
        Scene.Build();
        Do("set Effects pingPongScale true", "call Effects SetActive true", "wait 1.3");
        // At 1.3 s the scale is 0.3 s into shrinking back.
        Assert.InRange(Find("Effects").transform.localScale.x, 0.6f, 0.8f);
    }
}
