/*
 * Cycles an integer "State" animator parameter through 0 to numberOfStates - 1. A coroutine
 * started in Start advances it once every delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ClockTrap : MonoBehaviour
{
    [SerializeField] private Animator anim;
    [SerializeField] private float delay;
    [SerializeField] private int state;
    [SerializeField] private int numberOfStates;

    private WaitForSeconds delayTimer;

    private void Start()
    {
        // Created once and reused by every loop iteration, so changing delay after Start has no
        // effect.
        delayTimer = new WaitForSeconds(delay);
        state = 0;
        anim.SetInteger("State", state);
        StartCoroutine(TickTick());
    }

    /// <summary>
    /// Advances state every delay and sends it to the animator.
    /// </summary>
    private IEnumerator TickTick()
    {
        while (true)
        {
            yield return delayTimer;
            // Wraps around. With 3 states the sequence is 0, 1, 2, 0, and so on. numberOfStates
            // must be positive, because integer modulo by zero throws.
            state = (state + 1) %numberOfStates;
            anim.SetInteger("State", state);
        }
    }
}
