/*
 * Static relay between input nodes and listeners: dodge taps raise tappedLeft or tappedRight
 * according to their flag, and punch taps raise tappedPunch.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    //Left dodge event
    public delegate void TappedLeft();
    public static event TappedLeft tappedLeft;

    //Right dodge event
    public delegate void TappedRight();
    public static event TappedRight tappedRight;

    //Punch event
    public delegate void TappedPunch();
    public static event TappedPunch tappedPunch;

    public static void TappedDodgeNode(bool left)
    {
        if (left)
        {
            // An event with no subscribers is null, so the check skips raising it.
            if (tappedLeft != null)
            {
                tappedLeft();
            }
        }
        else
        {
            if (tappedRight != null)
            {
                tappedRight();
            }
        }
    }

    public static void TappedPunchNode()
    {
        if (tappedPunch != null)
        {
            tappedPunch();
        }
    }
}
