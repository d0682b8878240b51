/*
 * Toggles a collider and a boolean "State" animator parameter together every clockDelay seconds,
 * counting elapsed time in Update. Disabling the component forces both off. Enabling it reapplies
 * the current value of initialstate to both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider),typeof(Animator))]
public class ColliderClockTrap : MonoBehaviour
{
    Animator animator;
    Collider myCollider;
    Coroutine routine;
    [SerializeField] private float clockDelay;
    [SerializeField] private bool initialstate;

    /// <summary>
    /// Seconds accumulated since the last toggle. Start does not reset it, so after re-enabling,
    /// the next toggle can come sooner than clockDelay.
    /// </summary>
    float delay;
    

    void Start()
    {
        myCollider = GetComponent<Collider>();
        animator = GetComponent<Animator>();
        myCollider.enabled = initialstate;
        animator.SetBool("State",initialstate);
    }

    void Update()
    {
        if(delay >= clockDelay){
            // initialstate doubles as the live state, so after any toggle it no longer holds the
            // starting value.
            initialstate = !initialstate;
            myCollider.enabled = initialstate;
            animator.SetBool("State",initialstate);
            delay = 0f;
        }
        else
        {
            delay+= Time.deltaTime;
        }

    }

    void OnEnable()
    {
        Start();
    }

    void OnDisable()
    {
        Debug.Log(gameObject.name + " is disabled");
        animator.SetBool("State",false);
        myCollider.enabled = false;
    }

    private IEnumerator ClockTick()
    {
        while (true)
        {
            yield return new WaitForSeconds(clockDelay);
            initialstate=!initialstate;
            myCollider.enabled = initialstate;
            animator.SetBool("State", initialstate);
        }
    }
}
