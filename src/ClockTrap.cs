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
        // numberOfStates must be positive, or the modulo divides by zero.
        delayTimer = new WaitForSeconds(delay);
        state = 0;
        anim.SetInteger("State", state);
    }

    /// <summary>
    /// Advances state but never sends it to the animator, and nothing shown starts this coroutine.
    /// </summary>
    private IEnumerator TickTick()
    {
        while (true)
        {
            yield return delayTimer;
            state = (state + 1) %numberOfStates;
        }
    }
}
