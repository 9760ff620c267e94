/*
 * Base behaviour for game entities and two helpers that work with it. EntityBase caches its sprite
 * renderer, animator and 2D rigidbody in OnStart, which subclasses must call before using the
 * members that depend on them, and each OnUpdate sets the rigidbody velocity from Speed and
 * Direction. AnimSwitcher maps integer state ids to animator state names and picks a random idle
 * state when an animation finishes, while LeftRight flips an entity on a timer. Die spawns the
 * explosion and ghost effects, removes the object and plays its death sound.
 */
using Commons;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the id-to-name table for one entity's animator and the list of idle states used for random
/// idle selection.
/// </summary>
public class AnimSwitcher
{
    EntityBase entity;
    Animator animator;
    public bool allowsStringStates = false;
    protected Dictionary<int, string> states = new Dictionary<int, string>();
    public int CurrentState = -1;

    List<int> idle = new List<int>();
    List<int> stopsVelocity = new List<int>();

    public int SinglePlayState = -1;


    public AnimSwitcher(EntityBase entity)
    {
        this.entity = entity;
        animator = entity.GetComponent<Animator>();

    }

    /// <summary>
    /// Plays the animator state registered under the id; an unknown id throws unless
    /// allowsStringStates is set, in which case the call is ignored and CurrentState is unchanged.
    /// </summary>
    public void SetAnimatedState(int state)
    {
        if (ContainsState(state))
        {
            CurrentState = state;
            var name = states[CurrentState];
            animator.Play(name);
        }
        else
        {
            if (!allowsStringStates)
            {
                throw new Exception("unknown state : " + state + " eniity = " + entity);
            }
        }
    }

    public virtual bool IsIdle()
    {
        // Checks the three fixed idle ids from EntityBase.States, not the list filled by AddIdle.
        return CurrentState == EntityBase.States.Idle1 || CurrentState == EntityBase.States.Idle2
                                                       || CurrentState == EntityBase.States.Idle3;
    }


    public void AddAnimatedState(int st, string name)
    {
        states.Add(st, name);
    }

    public bool ContainsState(int state)
    {
        return states.ContainsKey(state);
    }

    public void AddIdle(int stateID, bool stopVelocity = true)
    {
        idle.Add(stateID);
        if (stopVelocity)
        {
            stopsVelocity.Add(stateID);
        }
    }

    public void OnAnimationFinished()
    {
        // Picks a random entry of the idle list; if that would repeat SinglePlayState right after
        // it played, the index is switched between 0 and 1: with idle [10, 11], SinglePlayState 11
        // and current state 11, a draw of 1 becomes 0 and state 10 plays.
        var idx = RandHelper.GetRandomInt(idle.Count);
        if (SinglePlayState > 0 && idle[idx] == SinglePlayState && CurrentState == SinglePlayState)
        {
            idx = idx == 0 ? 1 : 0;
        }
        var stateID = idle[idx];
        SetAnimatedState(stateID);
    }

    public void Update()
    {
    }
}
/// <summary>
/// Turns an entity around every CycleDuration seconds while it allows flipping.
/// </summary>
public class LeftRight
{
    EntityBase entity;


    bool timeBased = true;

    TimeTracker tracker = new TimeTracker();
    public float CycleDuration = 2.5f;


    public LeftRight(EntityBase entity)
    {
        this.entity = entity;
    }

    public void Update()
    {
        if (timeBased)
        {
            // The tracker is reset only after a flip, so if the entity could not flip when the
            // time ran out, it flips as soon as CanFlipWalking allows.
            if (tracker.TotalSeconds > CycleDuration)
            {
                if (entity.CanFlipWalking())
                {
                    entity.Flip();
                    tracker.Reset();
                }

            }
        }
    }
}
public class EntityBase : MonoBehaviour

{
    protected SpriteRenderer spriteRenderer;

    public string DeathSound;

    protected AnimSwitcher animSwitcher;
    bool facingLeft;
    public GameObject ghostPrefab;
    public GameObject explodeObject;
    protected Animator animator;
    public Vector2 Speed;
    public Vector2 Direction = new Vector2(0, 0);

    protected Rigidbody2D rigid;

    List<string> killingTags = new List<string>();

    public float DestroyExplosionAfter = 1f;

    public Color ExplodePartsColor = Color.white;

    /// <summary>
    /// Shared state ids for AnimSwitcher; 10 to 12 are the ids IsIdle treats as idle.
    /// </summary>
    public class States
    {
        public const int WalkState = 0;
        public const int FightState = 1;
        public const int DistanceFightState = 2;
        public const int JumpState = 4;
        public const int DieState = 9;
        public const int TurnState = 5;

        public const int Idle1 = 10;
        public const int Idle2 = 11;
        public const int Idle3 = 12;
    }



    /// <summary>
    /// Must run before SetAnimatedState, AddAnimatedState or ContainsState, which use the
    /// AnimSwitcher created here.
    /// </summary>
    protected virtual void OnStart()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();

        animSwitcher = new AnimSwitcher(this);
        animator = this.GetComponent<Animator>();

        rigid = this.GetComponent<Rigidbody2D>();
    }

    public void SetAnimatedState(int state)
    {
        animSwitcher.SetAnimatedState(state);
    }


    protected DebugSettings DebugSettings
    {
        get
        {
            return ApplicationService.Instance.DebugSettings;
        }
    }

    protected GameProgress GameProgress
    {
        get
        {
            return ApplicationService.Instance.GameProgress;
        }
    }

    public virtual bool CanFlipWalking()
    {
        return IsIdle();
    }


    protected int CurrentState
    {
        get
        {
            return animSwitcher.CurrentState;
        }
    }

    public virtual bool IsIdle()
    {
        // Before OnStart has created the switcher, the entity counts as not idle, so the base
        // CanFlipWalking returns false.
        if (animSwitcher == null)
        {
            return false;
        }
        return animSwitcher.IsIdle();
    }

    protected Vector2 GetMoveDirectionFromFacing()
    {
        return new Vector2(facingLeft ? -1 : 1, 0);
    }

    public virtual void Flip()
    {
        // Direction becomes a horizontal unit vector from the new facing, dropping any vertical
        // component, and the sprite is mirrored by negating local x scale.
        facingLeft = !facingLeft;
        Direction = GetMoveDirectionFromFacing();
        Flip(this.transform);
    }

    private void Flip(Transform transform)
    {
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    public void AddAnimatedState(int stateID, string name, bool isIdle = false, bool stopsVelocity = false)
    {
        animSwitcher.AddAnimatedState(stateID, name);

        if (isIdle)
        {
            animSwitcher.AddIdle(stateID, stopsVelocity);
        }
    }

    public bool ContainsState(int state)
    {
        return animSwitcher.ContainsState(state);
    }


    public bool IsShownByCamera()
    {
        return spriteRenderer != null && spriteRenderer.IsVisibleFrom(Camera.main);
    }


    protected void OnUpdate()
    {

        if (rigid != null)
        {
            // Velocity is Speed times Direction per axis: Speed (0.1, 0.1) with Direction (-1, 1)
            // gives (-0.1, 0.1).
            rigid.velocity = new Vector2(Speed.x * Direction.x, Speed.y * Direction.y);
        }
    }


    void Explode()
    {
        if (explodeObject)
        {
            var ex = InstantiateExplosion();
            // Factory has also scheduled this instance for removal after 5 seconds, so it goes
            // after whichever of the two times is shorter.
            Destroy(ex, DestroyExplosionAfter);
            var instance = ex as GameObject;
            if (instance != null)
            {
                var ps = instance.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    ps.startColor = ExplodePartsColor;
                }
            }
        }
    }

    public void Die()
    {
        Debug.Log("Die " + this.name);

        Explode();

        if (ghostPrefab != null)
        {
            GameObject ghost = (GameObject)Instantiate(ghostPrefab, transform.position, Quaternion.identity);
            Destroy(ghost, 3);
            ghost.transform.localScale = transform.localScale;
        }


        // Unity destroys the object at the end of the frame, so the sound call after it still
        // runs.
        Destroy(this.gameObject);
        AudioService.Instance.PlaySound(this.DeathSound, false);

    }

    protected UnityEngine.Object InstantiateExplosion(GameObject explosion = null, string sound = "")
    {
        var pos = GetExplodePosition();
        return InstantiateExplosion(pos, explosion, sound);
    }

    protected virtual Vector2 GetExplodePosition()
    {
        return new Vector2(this.transform.position.x, this.transform.position.y);
    }

    protected UnityEngine.Object InstantiateExplosion(Vector2 pos, GameObject explosion = null, string sound = "")
    {
        // Without an explicit explosion prefab the entity's explodeObject is used; if both are
        // missing nothing is spawned and null is returned.
        if (explosion == null)
        {
            explosion = explodeObject;
        }

        if (explosion)
        {
            if (!string.IsNullOrEmpty(sound))
            {
                AudioService.Instance.PlaySound(sound, false);
            }
            return Factory.Instantiate(explosion, pos, 5f);
        }
        return null;
    }

    protected void AddHarmingTag(string tag)
    {
        // Tags that count as harmful to this entity; IsHarmedBy is a plain membership test on this
        // list.
        killingTags.Add(tag);
    }

    protected bool IsHarmedBy(string tag)
    {
        return killingTags.Contains(tag);
    }

}
