/*
 * Turns this object every frame to face the player, rotating only around its vertical axis.
 */
using UnityEngine;
using TMPro;

public class LookAtPlayer : MonoBehaviour
{
    public Transform player;
    public TextMeshPro abilityText;

    void Update()
    {
        // Using this object's own height stops it tilting up or down toward the player.
        var lookPos = new Vector3(player.position.x, transform.position.y, player.position.z);
        transform.LookAt(lookPos);
    }
}
