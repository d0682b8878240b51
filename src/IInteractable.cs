/*
 * Contract for objects that PlayerCharacter finds around itself and calls when the Interact button
 * is pressed.
 */
using UnityEngine;

public interface IInteractable
{
    void Interact(PlayerCharacter pc);
    void EndInteraction(PlayerCharacter pc);
}
