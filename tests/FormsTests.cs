/*
 * Builds the form objects of a level in the constructor and checks the pause, settings and
 * level-finished flow, plus how time spent paused is counted. Child names such as title, Other,
 * Difficulty, normal and easy are laid out where the forms are expected to look them up.
 * GameSettings.Instance is shared by every test, so the constructor, which xUnit runs before each
 * test, sets its two values back to known ones.
 */
using System;
using System.Threading;
using Assets.Scripts;
using Commons;
using Common.GUI;
using SnowmanBalls.GUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FormsTests : Scene
{
    PauseForm pause;
    SettingsForm settings;
    BaseForm levelFinished;
    Toggle useParticles, normal, easy;

    /// <summary>The forms of a level, wired as its scene would be.</summary>
    public FormsTests()
    {
        var pauseObject = Make("pauseForm");
        Make("title", 0, 0, pauseObject.transform).AddComponent<Text>();
        pause = pauseObject.AddComponent<PauseForm>();
        var settingsObject = Make("settingsForm");
        var panel = Make("settingsPanel", 0, 0, settingsObject.transform);
        panel.AddComponent<SettingsPanel>();
        useParticles = Make("useParticles", 0, 0, Make("Other", 0, 0, panel.transform).transform).AddComponent<Toggle>();
        var difficulty = Make("Difficulty", 0, 0, panel.transform).transform;
        normal = Make("normal", 0, 0, difficulty).AddComponent<Toggle>();
        easy = Make("easy", 0, 0, difficulty).AddComponent<Toggle>();
        settings = settingsObject.AddComponent<SettingsForm>();
        // The settings and level-finished forms start inactive, so the tests can tell from
        // activeSelf when they get shown.
        settingsObject.SetActive(false);
        levelFinished = Make("levelFinishedForm").AddComponent<BaseForm>();
        levelFinished.gameObject.SetActive(false);
        var forms = Make("forms").AddComponent<Forms>();
        forms.settingsForm = settings;
        forms.levelFinishedForm = levelFinished;
        // The snow and clouds objects are the dynamic backgrounds that PauseForm.Hide is expected
        // to switch on or off.
        Make("snow");
        Make("clouds");
        GameSettings.Instance.UseDynamicBackgrounds = true;
        GameSettings.Instance.DifficultyLevel = GameSettings.Difficulty.Normal;
    }

    [Fact]
    public void PauseFormPausesResumesAndLeadsOn()
    {
        Assert.False(pause.gameObject.activeSelf);
        pause.Show();
        Frames(1);
        Assert.True(ApplicationService.Instance.GamePaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("GamePaused", pause.transform.Find("title").GetComponent<Text>().text);
        pause.Hide();
        Assert.False(ApplicationService.Instance.GamePaused);
        Assert.Equal(1f, Time.timeScale);

        pause.Show();
        // A pressed key reads as down only in the next frame, so Escape is pressed after Show and
        // before Frames.
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.False(pause.gameObject.activeSelf);
        Assert.False(ApplicationService.Instance.GamePaused);

        pause.Settings();
        Assert.True(settings.gameObject.activeSelf);

        // The level-finished form must appear only on the third call, so the first two leave it
        // hidden.
        pause.OnPlayNextLevelInvisible();
        pause.OnPlayNextLevelInvisible();
        Assert.False(levelFinished.gameObject.activeSelf);
        pause.OnPlayNextLevelInvisible();
        Assert.True(levelFinished.gameObject.activeSelf);

        pause.PlayNextLevel();
        // LoadScene here only records the index, so the assert reads back the scene that was asked
        // for.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PauseFormHideShowsAndHidesTheBackgroundsEachTime()
    {
        var snow = GameObject.Find("snow");
        var clouds = GameObject.Find("clouds");
        // The order false, true, false shows that Hide applies the current setting on every call,
        // not just the first.
        foreach (var use in new[] { false, true, false })
        {
            GameSettings.Instance.UseDynamicBackgrounds = use;
            pause.Hide();
            Assert.Equal(use, snow.activeSelf);
            Assert.Equal(use, clouds.activeSelf);
        }
    }

    [Fact]
    public void SettingsFormLoadsOnShowAndSavesOnHide()
    {
        GameSettings.Instance.UseDynamicBackgrounds = false;
        GameSettings.Instance.DifficultyLevel = GameSettings.Difficulty.Easy;
        settings.Show();
        Frames(1);
        Assert.False(useParticles.isOn);
        Assert.True(easy.isOn);
        Assert.False(normal.isOn);

        var hidden = 0;
        settings.OnHidden += (s, e) => hidden++;
        // The toggles are changed after Show loaded them, so the asserts after Hide pass only if
        // Hide saves the toggles back into GameSettings.
        useParticles.isOn = true;
        normal.isOn = true;
        settings.Hide();
        Assert.Equal(1, hidden);
        Assert.False(settings.gameObject.activeSelf);
        Assert.True(GameSettings.Instance.UseDynamicBackgrounds);
        Assert.Equal(GameSettings.Difficulty.Normal, GameSettings.Instance.DifficultyLevel);
    }

    [Fact]
    public void TimeTrackerLeavesOutTheTimeThePauseFormIsShown()
    {
        var tracker = new TimeTracker();
        pause.Show();
        tracker.Update();
        // About 200 ms pass while the pause form is shown, yet the total must stay under 0.1 s, so
        // the paused time has to be left out.
        Thread.Sleep(200);
        pause.Hide();
        tracker.Update();
        Assert.True(tracker.TotalSeconds < 0.1, tracker.TotalSeconds.ToString());
    }
}
