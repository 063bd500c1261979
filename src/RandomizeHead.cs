using System.Collections.Generic;
using UnityEngine;

public class RandomizeHead : MonoBehaviour
{
    //List of all possible head sprites
    public List<Sprite> heads;

    // Start is called before the first frame update
    void Start()
    {
        SetRandomHead();
    }

    //Chooses a random head from the list we defined in the inspector
    private void SetRandomHead()
    {
        int randomNum = 0;
        // The int Random.Range excludes heads.Count, so every index is valid. An empty list throws
        // here.
        randomNum = Random.Range(0, heads.Count);

        GetComponent<SpriteRenderer>().sprite = heads[randomNum];
    }
}
