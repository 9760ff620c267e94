/*
 * Scrolls the main texture of this object's material vertically, choosing a 3D Renderer or a
 * SpriteRenderer by ThreeD.
 */
using UnityEngine;

public class AnimateUV : MonoBehaviour
{
	public float scrollSpeed = 0.5F;
	private Vector2 myVector;
	public bool ThreeD = true;
	
	void Update()
	{
		// The offset comes from total game time, not per-frame deltas: at speed 0.5 after 4
		// seconds it is 2.
		float offset = scrollSpeed * Time.time;
		myVector = new Vector2(0f,offset);

		if (ThreeD)
		{
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", myVector);	
		}
		else
		{
			GetComponent<SpriteRenderer>().material.SetTextureOffset("_MainTex", myVector);			
		}



	}

}
