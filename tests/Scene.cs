using Commons;
using UnityEngine;
using Xunit;

// The engine stand-in's world is static: one test at a time, each from a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
    protected Scene()
    {
        Engine.Clear();
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Step(deltaTime);
        }
    }

    /// <summary>A camera of size 5 at the origin: on the 960 x 640 screen a world unit is 64 pixels.</summary>
    protected static GameObject MainCamera()
    {
        var camera = Make("camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    protected static Vector3 ToScreen(float x, float y)
    {
        return new Vector3(480 + x * 64, 320 + y * 64);
    }

    /// <summary>A finger down at one world point, moved to another and lifted, a frame each.</summary>
    protected static void Drag(float fromX, float fromY, float toX, float toY)
    {
        Input.SetMouse(ToScreen(fromX, fromY), true);
        Frames(1);
        Input.SetMouse(ToScreen(toX, toY), true);
        Frames(1);
        Input.SetMouse(ToScreen(toX, toY), false);
        Frames(1);
    }

    protected static AudioSource Audio()
    {
        var audio = Make("audio");
        var source = audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioService>().clips = new[] { new AudioClip { name = "BalloonBroken" }, new AudioClip { name = "stone1" } };
        return source;
    }

    protected static Balloon MakeBalloon(float x, float y)
    {
        var go = Make("balloon", x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<Balloon>();
    }
}
