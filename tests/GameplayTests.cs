/*
 * Drives game entities and their helpers frame by frame and checks motion, animation states,
 * deaths, paths, ground checks and delayed destruction. The asserts read component state after
 * frames, such as Animator.enabled, AudioSource.clip and Rigidbody2D.velocity. A test that expects
 * an object to be gone compares it with null.
 */
using System;
using System.Collections.Generic;
using Commons;
using Common;
using Lean;
using UnityEngine;
using Xunit;

public class GameplayTests : Scene
{
    [Fact]
    public void BalloonFadesInDriftsAndPopsOnATapOnIt()
    {
        // Places a down marker 6 units below the camera. At the end the balloon is moved to y
        // -6.5, below the marker, and is expected to be destroyed.
        Make("down", 0, -6, MainCamera().transform);
        var source = Audio();
        Make("input").AddComponent<LeanTouch>();
        var balloon = MakeBalloon(0, 0);
        var sprite = balloon.GetComponent<SpriteRenderer>();
        // After ten frames the fade-in is expected at alpha 0.3, and the drift should have moved
        // the balloon sideways.
        Frames(10);
        Assert.Equal(0.3f, sprite.color.a, 3);
        Assert.NotEqual(0f, balloon.transform.position.x);

        // A press and release at x 2, away from the balloon, must neither start its pop animation
        // nor play a sound.
        Input.SetMouse(ToScreen(2, 0), true);
        Frames(1);
        Input.SetMouse(ToScreen(2, 0), false);
        Frames(1);
        Assert.False(balloon.GetComponent<Animator>().enabled);
        Assert.Null(source.clip);

        var position = balloon.transform.position;
        // The press goes at the balloon's current position because the drift has moved it from
        // where it was made.
        Input.SetMouse(ToScreen(position.x, position.y), true);
        Frames(1);
        Assert.True(balloon.GetComponent<Animator>().enabled);
        Assert.Equal("BalloonBroken", source.clip.name);
        Assert.True(source.isPlaying);

        balloon.transform.position = new Vector3(0, -6.5f);
        Frames(1);
        Assert.True(balloon == null);
    }

    [Fact]
    public void EntityMovesFlipsAnimatesAndDies()
    {
        MainCamera();
        var source = Audio();
        var entity = MakeBalloon(0, 0);
        var explosion = Make("explosion");
        explosion.AddComponent<ParticleSystem>();
        entity.explodeObject = explosion;
        entity.ghostPrefab = Make("ghost");
        entity.ExplodePartsColor = Color.red;
        entity.DeathSound = "stone1";
        Frames(2);
        // Velocity must equal Speed times Direction on each axis, to five decimal places.
        Assert.Equal(entity.Speed.x * entity.Direction.x, entity.GetComponent<Rigidbody2D>().velocity.x, 5);
        Assert.Equal(entity.Speed.y * entity.Direction.y, entity.GetComponent<Rigidbody2D>().velocity.y, 5);
        Assert.True(entity.IsShownByCamera());
        // At x 12 the entity is expected to be outside the camera's view.
        entity.transform.position = new Vector3(12, 0);
        Assert.False(entity.IsShownByCamera());

        // Flip is expected to mirror the x scale to -1 and to make Direction (-1, 0).
        entity.Flip();
        Assert.Equal(-1f, entity.transform.localScale.x);
        Assert.Equal(new Vector2(-1, 0), entity.Direction);

        entity.AddAnimatedState(EntityBase.States.Idle1, "idle", true);
        entity.SetAnimatedState(EntityBase.States.Idle1);
        Assert.Equal("idle", entity.GetComponent<Animator>().state);

        // Die destroys the entity and spawns clones of the explosion and the ghost. The explosion
        // takes ExplodePartsColor, the ghost keeps the -1 x scale from the earlier Flip, and
        // DeathSound names the clip that is played.
        entity.Die();
        Frames(1);
        Assert.True(entity == null);
        Assert.Equal(Color.red, GameObject.Find("explosion(Clone)").GetComponent<ParticleSystem>().startColor);
        Assert.Equal(-1f, GameObject.Find("ghost(Clone)").transform.localScale.x);
        Assert.Equal("stone1", source.clip.name);
    }

    [Fact]
    public void AnimSwitcherRejectsUnknownStatesAndNeverRepeatsTheSinglePlayState()
    {
        var entity = MakeBalloon(0, 0);
        var switcher = new AnimSwitcher(entity);
        // State 3 was never added, so SetAnimatedState throws unless allowsStringStates is set;
        // with it set, CurrentState becomes -1.
        Assert.Throws<Exception>(() => switcher.SetAnimatedState(3));
        switcher.allowsStringStates = true;
        switcher.SetAnimatedState(3);
        Assert.Equal(-1, switcher.CurrentState);

        switcher.AddAnimatedState(10, "idle");
        switcher.AddAnimatedState(11, "wave");
        switcher.AddIdle(10);
        switcher.AddIdle(11);
        switcher.SinglePlayState = 11;
        // Both 10 and 11 are idle states, yet after 11 finishes the switcher must land on 10 in
        // all 20 tries. So the single-play state is never picked right after itself.
        for (var i = 0; i < 20; i++)
        {
            switcher.SetAnimatedState(11);
            switcher.OnAnimationFinished();
            Assert.Equal(10, switcher.CurrentState);
        }
    }

    [Fact]
    public void LeftRightFlipsOnlyWhenIdle()
    {
        var entity = MakeBalloon(0, 0);
        Frames(1);
        // Only the entity's state differs between the two Update calls. Outside an idle state the
        // scale stays 1; in Idle1 it flips to -1.
        var leftRight = new LeftRight(entity) { CycleDuration = -1 };
        leftRight.Update();
        Assert.Equal(1f, entity.transform.localScale.x);
        entity.AddAnimatedState(EntityBase.States.Idle1, "idle", true);
        entity.SetAnimatedState(EntityBase.States.Idle1);
        leftRight.Update();
        Assert.Equal(-1f, entity.transform.localScale.x);
    }

    [Fact]
    public void HeavyItemLandingPlaysItsSoundShowsTheNextSpriteAndTheLastKillsIt()
    {
        var source = Audio();
        var item = Make("ice", 1, 0);
        item.tag = "iceBlock";
        var body = item.AddComponent<Rigidbody2D>();
        item.AddComponent<SpriteRenderer>();
        var sprites = new[] { new Sprite(), new Sprite() };
        item.AddComponent<SpriteSwitcher>().Sprites = sprites;
        var heavy = item.AddComponent<HeavyItem>();
        heavy.dieOnFall = true;
        heavy.explodeObject = Make("explosion", 0, 5);
        // A landing is two frames: falling at 5, then slowing to 4. The first landing plays stone1
        // and advances the sprite. With dieOnFall set, the second landing, after the last sprite,
        // destroys the item and spawns the explosion.
        Func<bool> land = () =>
        {
            body.velocity = new Vector2(0, -5);
            Frames(1);
            body.velocity = new Vector2(0, -4);
            Frames(1);
            return item == null;
        };

        Assert.False(land());
        Assert.Equal("stone1", source.clip.name);
        Assert.Same(sprites[1], item.GetComponent<SpriteRenderer>().sprite);
        Assert.True(land());
        Assert.Equal(1.5f, GameObject.Find("explosion(Clone)").transform.position.x, 3);
    }

    [Fact]
    public void PathsStepAsTheirPartsSay()
    {
        // Step works as a percentage of its segment, so step 50 gives two moves of half a segment
        // each. That is (5, 0) twice, then (0, 5) twice, then a loop back to the first segment.
        var container = new PathSegmentContainer
        {
            segments = new[]
            {
                new PathSegment { segment = new Vector2(10, 0), step = 50 },
                new PathSegment { segment = new Vector2(0, 10), step = 50 },
            },
        };
        container.Reset();
        var steps = new List<Vector2>();
        for (var i = 0; i < 5; i++)
        {
            steps.Add(container.GetNextStep());
        }
        Assert.Equal(new[] { new Vector2(5, 0), new Vector2(5, 0), new Vector2(0, 5), new Vector2(0, 5), new Vector2(5, 0) }, steps);

        var me = Make("me");
        // From me at the origin to the hero at (3, 4) is 5 units, so a step at speed 1 is (3/5,
        // 4/5) = (0.6, 0.8).
        var attack = new AttackPath { Me = me, Hero = Make("hero", 3, 4), Speed = 1 };
        attack.Reset();
        var step = attack.GetNextStep();
        Assert.Equal(0.6f, step.x, 4);
        Assert.Equal(0.8f, step.y, 4);

        var back = new AttackPath { Me = me, Hero = Make("hero2", 0, -10), Speed = 1 };
        // The combined step equals the sum of each path's step: (0.6, 0.8) toward the first hero
        // plus (0, -1) toward the hero at (0, -10) gives (0.6, -0.2).
        var combined = new CombinedPath { Paths = new PathBase[] { attack, back } };
        combined.Reset();
        step = combined.GetNextStep();
        Assert.Equal(0.6f, step.x, 4);
        Assert.Equal(-0.2f, step.y, 4);
    }

    [Fact]
    public void PathSegmentContainerSkipsSleepSegmentsAfterALoopAndStopsWithoutLoop()
    {
        // Step 100 moves one whole segment per call. With firstMoveSleepSegmentsCount set to 1,
        // the first segment plays only on the first pass, so after the loop the container returns
        // (0, 10) again instead of (10, 0).
        Func<PathSegmentContainer> make = () => new PathSegmentContainer
        {
            segments = new[]
            {
                new PathSegment { segment = new Vector2(10, 0), step = 100 },
                new PathSegment { segment = new Vector2(0, 10), step = 100 },
            },
            firstMoveSleepSegmentsCount = 1,
        };
        var looping = make();
        looping.Reset();
        looping.GetNextStep();
        Assert.Equal(new Vector2(0, 10), looping.GetNextStep());
        Assert.Equal(new Vector2(0, 10), looping.GetNextStep());

        var once = make();
        // Without loop, the third call, after both segments are used up, returns zero.
        once.loop = false;
        once.Reset();
        once.GetNextStep();
        once.GetNextStep();
        Assert.Equal(Vector2.zero, once.GetNextStep());
    }

    [Fact]
    public void AttackPathWaitsOutANegativeTimeOffsetAndActivatesOnce()
    {
        var activations = 0;
        // With TimeOffset -2 the first two calls return zero. The third steps 1 unit toward the
        // hero at (5, 0), and OnActivate fires once even though steps go on.
        var attack = new AttackPath { Me = Make("me"), Hero = Make("hero", 5), Speed = 1, TimeOffset = -2 };
        attack.OnActivate = () => activations++;
        attack.Reset();
        Assert.Equal(Vector2.zero, attack.GetNextStep());
        Assert.Equal(Vector2.zero, attack.GetNextStep());
        Assert.Equal(1f, attack.GetNextStep().x, 4);
        attack.GetNextStep();
        Assert.Equal(1, activations);
    }

    [Fact]
    public void GroundHitCheckIsGroundedOnlyOverAGroundLayer()
    {
        var player = Make("player");
        // The ground box, 4 by 1 and centered at y -1, spans y -1.5 to -0.5, so the ground_check
        // child at y -0.5 sits on its top edge.
        Make("ground_check", 0, -0.5f, player.transform);
        var check = player.AddComponent<GroundHitCheck>();
        // 1 << 8 is the mask for layer 8 alone. Moving the ground to layer 9 must clear isGrounded
        // while nothing else changes.
        check.ground_layers = 1 << 8;
        var ground = Make("ground", 0, -1);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
        ground.layer = 8;
        Frames(1);
        Assert.True(check.isGrounded);
        ground.layer = 9;
        Frames(1);
        Assert.False(check.isGrounded);
    }

    [Fact]
    public void FactoryPlacesInstancesAndDestroysThemAfterTheDelay()
    {
        var prefab = Make("shot");
        // The first instance is placed at the owner and destroyed after 0.1 s. The second, with no
        // delay given, is placed at the point and must still exist at the end.
        var atOwner = Factory.Instantiate(prefab, Make("owner", 2, 3), 0.1f);
        var atPosition = Factory.Instantiate(prefab, new Vector3(-1, 1));
        Assert.Equal(new Vector3(2, 3), atOwner.transform.position);
        Assert.Equal(new Vector3(-1, 1), atPosition.transform.position);
        // The asserts expect the 0.1 s delay to outlast four frames but to be over by the sixth.
        Frames(4);
        Assert.False(atOwner == null);
        Frames(2);
        Assert.True(atOwner == null);
        Assert.False(atPosition == null);
    }
}
