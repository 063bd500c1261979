/*
 * Editor marker that forwards a tap to EventManager as a left or right dodge.
 */
using UnityEngine;

public class DodgeNodeScript : MonoBehaviour
{
    public bool left;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(transform.position, 0.4f);
    }

    public void Dodge()
    {
        EventManager.TappedDodgeNode(left);
    }
}
