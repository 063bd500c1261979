/*
 * Forwards a tap on the punch node to EventManager and draws a cyan editor gizmo at the node.
 */
using UnityEngine;

public class PunchNodeScript : MonoBehaviour
{
    public void Punch()
    {
        EventManager.TappedPunchNode();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(transform.position, 0.4f);
    }
}
