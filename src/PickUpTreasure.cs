/*
 * When the player touches the treasure, it sets the player's win flag and parents itself to the
 * player's overhead transform.
 */
using UnityEngine;

public class PickUpTreasure : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if ( other.CompareTag("Player") )
        {
            PlayerCharacter player = other.GetComponent<PlayerCharacter>();
            player.youWin = true;
            transform.SetParent(player.overhead);
        }    
    }
}
