/*
 * Calls the inherited Activate on the first trigger entry by any collider and ignores every later
 * entry.
 */
using UnityEngine;

public class PressOncePlate : RedstoneController
{
    private bool alreadyDone = false;

    private void OnTriggerEnter(Collider other)
    {
        if (!alreadyDone)
        {
            Activate();
            alreadyDone = true;
        }
    }
}
