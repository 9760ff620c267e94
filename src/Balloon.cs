/*
 * Drives a tappable balloon that starts in a random colour at low alpha, fades in while drifting
 * as a Floater, and pops when touched. A touch enables the animator, which marks the pop. Once
 * popped, the balloon is destroyed as soon as its alpha drops below 0.1. It is also destroyed when
 * it sinks below the main camera's "down" child.
 */
using Commons;
using Commons.Effects;
using Lean;
using UnityEngine;

public class Balloon : Floater
{
    bool destroyed;
    private GameObject bottomBorder;
    Color[] colors = new Color[5];
    // Use this for initialization
    void Start()
    {
        base.OnStart();
        colors[0] = Color.blue;
        colors[1] = Color.red;
        colors[2] = Color.yellow;
        colors[3] = Color.green;
        colors[4] = Color.gray;

  

        spriteRenderer.color = colors[RandHelper.GetRandomInt(4)];

        AlphaChanger.SetAlpha(this, 0.2f);

        animator.enabled = false;

        // If there is no main camera or it has no child named "down", the exception is swallowed
        // and bottomBorder stays null, which turns off the fall-out check in Update.
        try
        {
            bottomBorder = Camera.main.transform.Find("down").gameObject;
        }
        catch (System.Exception)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        base.OnUpdate();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            animator.enabled = true;
        }

        if (!animator.enabled)
        {
            // Fades in by 0.01 per frame, so from the starting 0.2 it reaches full opacity after
            // about 80 frames.
            if (spriteRenderer.color.a < 1f)
            {
                Commons.Effects.AlphaChanger.ChangeAlpha(spriteRenderer, 0.01f);
            }
        }

        if (animator.enabled)
        {
            if (spriteRenderer.color.a < 0.1)
            {
                Destroy(gameObject);
            }
        }

        if (bottomBorder != null)
        {

            if (transform.position.y < bottomBorder.transform.position.y)
            {
                Destroy(gameObject);
            }
        }
    }

    public void OnAnimDone()
    {

    }

    // This subscribes to the global LeanTouch events
    protected virtual void OnEnable()
    {
        LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerDown-= OnFingerDown;
    }

    private void OnFingerDown(LeanFinger finger)
    {
        var pos = Camera.main.ScreenToWorldPoint(finger.ScreenPosition);
        var touchPos = new Vector2(pos.x, pos.y);

        // The flag makes the pop and its sound happen once, even if the balloon is tapped again
        // during the animation.
        if (!destroyed)
        {
            var coll = GetComponent<Collider2D>();
            // Every balloon receives every global touch, so each one tests whether the collider
            // found at the touch point is its own.
            if (coll == Physics2D.OverlapPoint(touchPos))
            {
                destroyed = true;
                animator.enabled = true;
                AudioService.Instance.PlaySound("BalloonBroken", false);
            }
        }

    }

}
