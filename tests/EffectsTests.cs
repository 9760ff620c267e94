/*
 * Runs the visual effect components for a few frames and checks the values they leave on sprites,
 * UI graphics and transforms. The flicker tests sleep the thread before frames so that more real
 * time than each 0.005 s period has passed.
 */
using System;
using System.Threading;
using Commons.Effects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : Scene
{
    [Fact]
    public void EffectsFadeTurnScaleAndScroll()
    {
        var sprite = Make("sprite").AddComponent<SpriteRenderer>();
        var image = Make("image").AddComponent<Image>();
        var text = Make("text").AddComponent<Text>();
        // One AlphaChanger with a step of -0.25 goes on each of three kinds of colored component,
        // so the fade is checked through each of their color properties.
        foreach (var target in new Component[] { sprite, image, text })
        {
            target.gameObject.AddComponent<AlphaChanger>().Step = -0.25f;
        }
        var rotator = Make("rotator").AddComponent<Rotator>();
        var scaler = Make("scaler").AddComponent<Scaler>();
        scaler.scaleType = Scaler.ScaleType.Up;
        scaler.step = 0.25f;
        scaler.maxScaleUp = 1.5f;
        var scroller = Make("scroller");
        scroller.AddComponent<SpriteRenderer>();
        scroller.AddComponent<AnimateUV>();
        // With a step of 0.25 over four frames, the asserts expect the fades to reach alpha 0 (1 -
        // 4 × 0.25). They also expect the scaler, which would reach 1 + 4 × 0.25 = 2, to stop at
        // its maxScaleUp of 1.5.
        Frames(4, 0.25f);

        Assert.Equal(0f, sprite.color.a);
        Assert.Equal(0f, image.color.a);
        Assert.Equal(0f, text.color.a);
        Assert.Equal(40f, rotator.transform.eulerAngles.z);
        Assert.Equal(1.5f, scaler.transform.localScale.x);
        Assert.Equal(0.5f, scroller.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y);
    }

    [Fact]
    public void FlickerTurnsItsRendererOffAndOn()
    {
        var flicker = Make("flicker").AddComponent<Flicker>();
        var sprite = flicker.gameObject.AddComponent<SpriteRenderer>();
        flicker.OnSeconds = flicker.OffSeconds = 0.005f;
        flicker.Enabled = true;
        // Sleeping 10 ms lets more than the 0.005 s on period pass, so the next frame is expected
        // to turn the renderer off. The second sleep covers the off period.
        Thread.Sleep(10);
        Frames(1);
        Assert.False(sprite.enabled);
        Thread.Sleep(10);
        Frames(1);
        Assert.True(sprite.enabled);
    }

    [Fact]
    public void FlickerDisablesItselfAfterAutoDisableTimeLength()
    {
        var flicker = Make("flicker").AddComponent<Flicker>();
        var sprite = flicker.gameObject.AddComponent<SpriteRenderer>();
        flicker.OnSeconds = 0.5f;
        flicker.AutoDisableTimeLength = 0.005f;
        var changes = 0;
        flicker.EnabledChanged += (s, e) => changes++;
        flicker.Enabled = true;
        Thread.Sleep(10);
        Frames(2);
        Assert.False(flicker.Enabled);
        // Two changes are expected: one from setting Enabled to true and one from the auto
        // disable. The sprite must end visible, not left off mid-flicker.
        Assert.Equal(2, changes);
        Assert.True(sprite.enabled);
    }

    [Fact]
    public void FpsDisplayDrawsItsLabel()
    {
        Make("fps").AddComponent<FPSDisplay>();
        Frames(1, 0.1f);
        Assert.Equal(new[] { "10.0 ms (100 fps)" }, GUI.labels);
    }

    [Fact]
    public void SpriteSwitcherShowsTheNextSpriteThenSaysAllWereShown()
    {
        var sprites = new[] { new Sprite(), new Sprite() };
        var switcher = Make("switcher").AddComponent<SpriteSwitcher>();
        switcher.gameObject.AddComponent<SpriteRenderer>();
        switcher.Sprites = sprites;
        var allShown = 0;
        switcher.AllSpritesShown += (s, e) => allShown++;
        Frames(1);
        // The first frame is expected to show sprites[0], so the first ShowNext lands on
        // sprites[1]. The second ShowNext goes past the last sprite and raises AllSpritesShown
        // once.
        switcher.ShowNext();
        Assert.Same(sprites[1], switcher.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, allShown);
        switcher.ShowNext();
        Assert.Equal(1, allShown);
    }
}
