// Plays the engine's part for one small level: builds the scene in code out of the project's
// classes, steps its frames through the engine stand-in, feeds it a player's input and prints
// what the scripts did.
using System;
using Assets.Scripts;
using Commons;
using Commons.Puzzle;
using Lean;
using SnowmanBalls.GUI;
using UnityEngine;
using UnityEngine.UI;
using Common.GUI;

static class Program
{
    /// <summary>
    /// Parents the new object first and only then sets its world position, so the given position
    /// holds whatever the parent's own offset.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Each step passes 0.02 s times Time.timeScale of game time; at scale 0 it skips FixedUpdate
    /// and body movement but still runs Update and OnGUI.
    /// </summary>
    static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Step(0.02f);
        }
    }

    // Screen pixels of a world point for the 960 x 640 screen and the camera of size 5 at the origin.
    static Vector3 ToScreen(Vector3 world)
    {
        // One world unit is 640 / (2 * 5) = 64 pixels; e.g. balloon0 at (-3, 2) lands at (288,
        // 448).
        return new Vector3(480 + world.x * 64, 320 + world.y * 64);
    }

    static void Main()
    {
        var camera = Make("Main Camera", new Vector3(0, 0, -10));
        // Camera.main looks for a camera on an object with this tag; without the tag Camera.main
        // is null.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Make("down", new Vector3(0, -6), camera.transform);
        Make("input", Vector3.zero).AddComponent<LeanTouch>();
        var audio = Make("audio", Vector3.zero);
        var source = audio.AddComponent<AudioSource>();
        // PlaySound finds a clip by its name in this array; a name that is not listed logs an
        // error and plays nothing.
        audio.AddComponent<AudioService>().clips = new[] { new AudioClip { name = "BalloonBroken" }, new AudioClip { name = "stone1" } };

        var balloons = new Balloon[2];
        for (var i = 0; i < balloons.Length; i++)
        {
            var balloon = Make("balloon" + i, new Vector3(i * 6 - 3, 2));
            // These go on before Balloon, because AddComponent runs a behaviour's Awake and
            // OnEnable at once on an active object.
            balloon.AddComponent<SpriteRenderer>();
            balloon.AddComponent<Animator>();
            balloon.AddComponent<Rigidbody2D>();
            balloon.AddComponent<BoxCollider2D>();
            balloons[i] = balloon.AddComponent<Balloon>();
        }

        var puzzle = Make("puzzle", Vector3.zero);
        // Each piece gets its own parent under puzzle: hatRed at (-2, -3) and shoesBlue at (-4,
        // -3).
        foreach (var (parent, piece, x) in new[] { ("hat", "hatRed", -2f), ("shoes", "shoesBlue", -4f) })
        {
            var go = Make(piece, new Vector3(x, -3), Make(parent, Vector3.zero, puzzle.transform).transform);
            go.tag = "puzzle";
            go.AddComponent<BoxCollider2D>();
        }
        var slot = Make("slotHat", new Vector3(2, -3), puzzle.transform);
        Make("light", new Vector3(2, -3), slot.transform);
        var dragDrop = Make("dragDrop", Vector3.zero).AddComponent<DragDropManager>();
        dragDrop.objectsTags = new[] { "puzzle" };
        var highlights = puzzle.AddComponent<HighlightManager>();
        highlights.highlightChild = "light";
        highlights.SetDragDropManager(dragDrop);
        highlights.AddPuzzleToHighlight("hatRed", "slotHat");
        highlights.OnObjectSnapped += (s, e) => Console.WriteLine("piece {0} snapped at {1}, position {2}",
            e.Value.puzzle.name, e.Value.highlight.name, e.Value.puzzle.transform.position);

        var pauseObject = Make("pauseForm", Vector3.zero);
        // SetTitle finds a child named title and writes to its Text.
        Make("title", Vector3.zero, pauseObject.transform).AddComponent<Text>();
        var pause = pauseObject.AddComponent<PauseForm>();
        var settingsObject = Make("settingsForm", Vector3.zero);
        var panel = Make("settingsPanel", Vector3.zero, settingsObject.transform);
        panel.AddComponent<SettingsPanel>();
        Make("PlayButton", Vector3.zero, panel.transform);
        var useParticles = Make("useParticles", Vector3.zero, Make("Other", Vector3.zero, panel.transform).transform).AddComponent<Toggle>();
        var difficulty = Make("Difficulty", Vector3.zero, panel.transform).transform;
        Make("normal", Vector3.zero, difficulty).AddComponent<Toggle>();
        Make("easy", Vector3.zero, difficulty).AddComponent<Toggle>();
        // Added after its children while the object is still active, so its Awake and OnEnable run
        // now with the whole tree in place.
        var settings = settingsObject.AddComponent<SettingsForm>();
        settings.OnHidden += (s, e) => Console.WriteLine("settings saved: dynamic backgrounds {0}, difficulty {1}",
            GameSettings.Instance.UseDynamicBackgrounds, GameSettings.Instance.DifficultyLevel);
        // Deactivated only after the form woke; a behaviour added to an inactive object gets no
        // Awake until the object turns active.
        settingsObject.SetActive(false);
        var levelFinished = Make("levelFinishedForm", Vector3.zero);
        levelFinished.AddComponent<BaseForm>();
        levelFinished.SetActive(false);
        var forms = Make("forms", Vector3.zero).AddComponent<Forms>();
        forms.settingsForm = settings;
        forms.levelFinishedForm = levelFinished.GetComponent<BaseForm>();
        var snow = Make("snow", Vector3.zero);
        var clouds = Make("clouds", Vector3.zero);
        Make("fps", Vector3.zero).AddComponent<FPSDisplay>();

        // The first step runs every pending Start, then all five run FixedUpdate and Update.
        Frames(5);
        var tap = ToScreen(balloons[0].transform.position);
        // Pressed in one frame and released in the next, LeanTouch reports a finger down and then
        // a finger up at the same point.
        Input.SetMouse(tap, true);
        Frames(1);
        Input.SetMouse(tap, false);
        Frames(1);
        // source.clip stays null unless PlaySound ran, and then reading its name here throws.
        Console.WriteLine("balloon0 popped: {0}, sound {1} playing: {2}; balloon1 popped: {3}",
            balloons[0].GetComponent<Animator>().enabled, source.clip.name, source.isPlaying, balloons[1].GetComponent<Animator>().enabled);

        var from = ToScreen(new Vector3(-2, -3));
        // 128 pixels are 2 units, so the press at (352, 128) drags hatRed from (-2, -3) to (2,
        // -3), slotHat's position, before the release.
        foreach (var (x, down) in new[] { (0f, true), (128f, true), (256f, true), (256f, false) })
        {
            Input.SetMouse(from + new Vector3(x, 0), down);
            Frames(1);
        }

        pause.Show();
        // If the form pauses the game, the time scale is 0 here, so these steps add no game time
        // but still run Update and OnGUI.
        Frames(2);
        Console.WriteLine("game paused: {0}, time scale {1}", ApplicationService.Instance.GamePaused, Time.timeScale);
        pause.Settings();
        Frames(2);
        Console.WriteLine("settings shown: {0}, dynamic backgrounds toggle on: {1}", settingsObject.activeSelf, useParticles.isOn);
        useParticles.isOn = false;
        settings.Hide();
        pause.Hide();
        Frames(2);
        Console.WriteLine("game paused: {0}, time scale {1}; snow shown: {2}, clouds shown: {3}",
            ApplicationService.Instance.GamePaused, Time.timeScale, snow.activeSelf, clouds.activeSelf);
        // Labels are cleared before each OnGUI pass, so this is the first label drawn in the last
        // step.
        Console.WriteLine("FPS label: {0}", GUI.labels[0]);
    }
}
