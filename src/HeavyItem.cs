/*
 * Plays a landing sound when the item stops falling fast and, if dieOnFall is set, counts landings
 * toward its death. Falling means a downward speed above 4 units per second, checked each physics
 * step.
 */
using Commons;
using UnityEngine;

public class HeavyItem : EntityBase {
    public bool dieOnFall;

    TimeTracker trFalling = new TimeTracker();
    bool falling;
    Rigidbody2D rigidbody2D;
    SpriteSwitcher ssw;

  // Use this for initialization
	void Start () {
	    rigidbody2D = GetComponent<Rigidbody2D>();
	    ssw = GetComponent<SpriteSwitcher>();
	}

    void FixedUpdate()
    {
        var prev = falling;
        falling = rigidbody2D.velocity.y < -4f;
        // Only the step where falling ends counts as a landing; with a SpriteSwitcher of 3 sprites
        // starting at index 0, the third landing brings CurrentIndex to 3 and the item dies.
        if (prev && !falling)
        {
            AudioService.Instance.PlaySound("stone1", false);
            if (dieOnFall)
            {
                if (ssw == null)
                {
                    Die();
                }
                else
                {
                    ssw.ShowNext();
                    if (ssw.CurrentIndex == ssw.Sprites.Length)
                    {
                        Die();
                    }
                }
            }
        }
    }



    // Update is called once per frame
	void Update () {
	}

    protected override Vector2 GetExplodePosition()
    {
        if (this.tag == "iceBlock")
        {
            // Ice blocks explode half a unit to the right of their position.
            return new Vector2(transform.position.MoveBy(0.5f, 0, 0).x, transform.position.y);
        }

        return base.GetExplodePosition();
    }
}
