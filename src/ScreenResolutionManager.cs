using UnityEngine;

public class ScreenResolutionManager : MonoBehaviour
{    
    // Start is called before the first frame update
    void Start()
    {
        // Portrait 1080x1920, fullscreen.
        Screen.SetResolution(1080, 1920, true);
    }
}
