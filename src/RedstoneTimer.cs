/*
 * Interacting runs a coroutine that calls Activate, waits activeTime seconds, then calls
 * Deactivate. Interactions while Active is true are ignored, so the countdown does not restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedstoneTimer : RedstoneController, IInteractable
{
    [SerializeField] private float activeTime;
    private WaitForSeconds waitTime;

    private void Start()
    {
        // Built once in Start, so activeTime is read only at that point.
        waitTime = new WaitForSeconds(activeTime);
    }

    public void Interact(PlayerCharacter pc)
    {
        if (!Active)
        {
            StartCoroutine(WaitTime());
        }
    }

    private IEnumerator WaitTime()
    {
        Activate();
        yield return waitTime;
        Deactivate();
    }

    public void EndInteraction(PlayerCharacter pc)
    {

    }
}
