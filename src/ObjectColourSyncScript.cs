/*
 * Tints this sprite with the colour chosen in the player profile and lets buttons cycle through a
 * palette, playing a sound when one is assigned. Start appends ten colours to the list and applies
 * the choice. Update reapplies it every frame so changes show at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectColourSyncScript : MonoBehaviour
{
    public List<Color> colours;

    public AudioSource sfxSource;

    // Start is called before the first frame update
    void Start()
    {
        // Entries are appended, so any colours already in the list keep the first indices, and the
        // stored colourIndex counts from them.
        colours.Add(new Color(1.0f, 1.0f, 1.0f));
        colours.Add(new Color(0.5f, 0.5f, 0.5f));
        colours.Add(new Color(0.5339979f, 0.9056604f, 0.5812376f));
        colours.Add(new Color(0.9058824f, 0.7858665f, 0.5333334f));
        colours.Add(new Color(0.8396226f, 0.4158508f, 0.4158508f));
        colours.Add(new Color(0.9339623f, 0.5506853f, 0.8237203f));
        colours.Add(new Color(0.5490196f, 0.5827481f, 0.9333333f));
        colours.Add(new Color(0.5490196f, 0.9333333f, 0.9254854f));
        colours.Add(new Color(0.7534068f, 0.5918031f, 0.8773585f));
        colours.Add(new Color(0.9056604f, 0.8679861f, 0.4400143f));

        ChangeColour();
    }

    // Update is called once per frame
    void Update()
    {
        ChangeColour();
    }

    public void ChangeColour()
    {
        gameObject.GetComponent<SpriteRenderer>().color = colours[GameTrackerScript.playerFighter.colourIndex];
    }

    public void IncrementColourIndex()
    {
        // Wraps past the last colour to 0; with only the ten added, index 9 goes to 0.
        if (GameTrackerScript.playerFighter.colourIndex < colours.Count - 1)
        {
            GameTrackerScript.playerFighter.colourIndex += 1;
            ChangeColour();
        }
        else
        {
            GameTrackerScript.playerFighter.colourIndex = 0;
            ChangeColour();
        }

        if (sfxSource != null)
        {
            sfxSource.PlayOneShot(sfxSource.clip);
        }
    }

    public void DecrementColourIndex()
    {
        if (GameTrackerScript.playerFighter.colourIndex > 0)
        {
            GameTrackerScript.playerFighter.colourIndex -= 1;
            ChangeColour();
        }
        else
        {
            // Index 0 wraps to the last colour, colours.Count - 1.
            GameTrackerScript.playerFighter.colourIndex = colours.Count - 1;
            ChangeColour();
        }

        if (sfxSource != null)
        {
            sfxSource.PlayOneShot(sfxSource.clip);
        }
    }
}
