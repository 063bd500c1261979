/*
 * Shows the profile's chosen head sprite and lets buttons cycle through the list, playing a sound
 * when one is assigned. Update reapplies the sprite every frame, so a change made anywhere shows
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeadSyncScript : MonoBehaviour
{
    public List<Sprite> heads;

    public AudioSource sfxSource;

    // Start is called before the first frame update
    void Start()
    {
        ChangeHead();
    }

    // Update is called once per frame
    void Update()
    {
        ChangeHead();
    }

    public void ChangeHead()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = heads[GameTrackerScript.playerFighter.headIndex];
    }

    public void IncrementHeadIndex()
    {
        // Wraps past the end: with three heads, index 2 goes back to 0.
        if (GameTrackerScript.playerFighter.headIndex < heads.Count - 1)
        {
            GameTrackerScript.playerFighter.headIndex += 1;
            ChangeHead();
        }
        else
        {
            GameTrackerScript.playerFighter.headIndex = 0;
            ChangeHead();
        }

        if (sfxSource != null)
        {
            sfxSource.PlayOneShot(sfxSource.clip);
        }
    }

    public void DecrementHeadIndex()
    {
        // Wraps below zero to the last head, so index 0 becomes heads.Count - 1.
        if (GameTrackerScript.playerFighter.headIndex > 0)
        {
            GameTrackerScript.playerFighter.headIndex -= 1;
            ChangeHead();
        }
        else
        {
            GameTrackerScript.playerFighter.headIndex = heads.Count - 1;
            ChangeHead();
        }
        if (sfxSource != null)
        {
            sfxSource.PlayOneShot(sfxSource.clip);
        }
    }
}
