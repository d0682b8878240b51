/*
 * Interacting calls the inherited ChangeState. Ending the interaction does nothing.
 */
using UnityEngine;

public class Lever : RedstoneController, IInteractable
{
    public void EndInteraction(PlayerCharacter pc)
    {

    }

    public void Interact(PlayerCharacter pc)
    {
        ChangeState();
    }
}
