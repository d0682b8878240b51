/*
 * Counts players and boxes inside the trigger. Each LateUpdate it passes "at least one present" to
 * the inherited KeepState.
 */
using UnityEngine;

public class ContinuousPlate : RedstoneController
{
    [SerializeField] private int entitiesOver;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Box"))
        {
            entitiesOver++;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Box"))
        {
            entitiesOver--;
        }
    }

    private void LateUpdate()
    {
        // Clamps the count so that exits without matching enters cannot leave it negative.
        if (entitiesOver < 0)
        {
            entitiesOver = 0;
        }
        KeepState(entitiesOver > 0);
    }
}
