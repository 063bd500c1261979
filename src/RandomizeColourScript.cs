using System.Collections.Generic;
using UnityEngine;

public class RandomizeColourScript : MonoBehaviour
{
    //list of our predefined colours
    public List<Color> colours;

    // Start is called before the first frame update
    void Start()
    {
        // These are appended to any colours already set in the inspector, so inspector entries
        // come first in the list.
        colours.Add(new Color(1f, 1f, 1f));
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

    //Gets called by the button on the heads
    public void ChangeColour()
    {
        // Random.Range with ints excludes 10, so only indices 0 to 9 are picked. The list needs at
        // least ten entries or this throws.
        GetComponent<SpriteRenderer>().color = colours[Random.Range(0, 10)];
    }
}
