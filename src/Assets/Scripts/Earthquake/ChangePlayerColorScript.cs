/*
 * On any trigger entry, tells the menu to recolor the player, passing whether this marks a tunnel
 * entrance.
 */
using UnityEngine;

public class ChangePlayerColorScript : MonoBehaviour
{
    public bool tunnelEntrance = false;

    void OnTriggerEnter2D(Collider2D other) {
        MenuScript.activeObject.ChangeColorPlayer(tunnelEntrance);
    }
}
