/*
 * Each physics step sets isGrounded when a 0.25-radius circle at the ground_check child overlaps
 * any collider in ground_layers.
 */
using UnityEngine;

public class GroundHitCheck : MonoBehaviour {

    public bool isGrounded;
    Transform GroundCheck1;
    public LayerMask ground_layers;

	// Use this for initialization
	void Start ()
	{
        GroundCheck1 = transform.Find("ground_check");
    }

    private void FixedUpdate()
    {
        isGrounded = null != Physics2D.OverlapCircle(GroundCheck1.position, 0.25f, ground_layers);
    }
}
