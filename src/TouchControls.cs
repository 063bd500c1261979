/*
 * Turns each touch that began this frame into a tap on whatever 2D collider lies under it. The tap
 * goes to a dodge node or the punch node, chosen by the collider's tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchControls : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only the Began phase is handled, so holding a finger down taps once. Several new touches
        // in one frame are each handled.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // A raycast with a zero direction tests only the touched world point.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position),
                                                     Vector2.zero);

                if(hit.collider != null)
                {
                    //DODGE
                    if (hit.collider.gameObject.tag == "LeftDodgeNode" || hit.collider.gameObject.tag == "RightDodgeNode")
                    {
                        hit.collider.gameObject.GetComponent<DodgeNodeScript>().Dodge();
                    }

                    //PUNCH
                    if (hit.collider.gameObject.tag == "PunchNode")
                    {
                        hit.collider.gameObject.GetComponent<PunchNodeScript>().Punch();
                    }
                }
            }
        }
    }
}
