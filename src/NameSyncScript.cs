using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved fighter name once when the scene starts.
/// </summary>
public class NameSyncScript : MonoBehaviour
{
    Text myText;
    // Start is called before the first frame update
    void Start()
    {
        myText = GetComponent<Text>();
        myText.text = GameTrackerScript.playerFighter.fighterName;
    }
}
