/*
 * Shows a sequence of sprites one step at a time and reports through AllSpritesShown once it runs
 * past the end.
 */
using System;
using UnityEngine;

public class SpriteSwitcher : MonoBehaviour
{
    private SpriteRenderer sr;
    public int CurrentIndex;
    public Sprite[] Sprites;
    public EventHandler AllSpritesShown;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowNext()
    {
        // The index advances first: from 0, the first call shows Sprites[1], and once past the end
        // each further call raises AllSpritesShown again.
        CurrentIndex++;
        if (Sprites.Length > CurrentIndex)
        {
            sr.sprite = Sprites[CurrentIndex];
        }
        else if (AllSpritesShown != null)
        {
            AllSpritesShown(this, EventArgs.Empty);
        }
    }
}
