/*
 * A platform that falls once stepped on. Start makes the body kinematic without gravity, so it
 * stays put. The first step starts Fall, which waits delayToFall seconds, removes the detector,
 * drops riders, turns the collider into a trigger and schedules destruction five seconds later. It
 * then sets fall, so FixedUpdate moves the platform down with growing speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody), typeof(Collider))]
public class UseOnlyOncePlatform : BasePlatform
{
    [SerializeField]
    private Rigidbody body;
    [SerializeField]
    private float delayToFall;
    private bool trampled;
    private bool fall;
    private float downVelocity = 0;

    protected override void Start()
    {
        body = GetComponent<Rigidbody>();

        body.useGravity = false;
        body.isKinematic = true;
        
        base.Start();
    }

    protected override void Steped()
    {
        // trampled makes only the first step start the fall.
        if(trampled == false)
        {
            trampled = true;
            StartCoroutine(Fall());
        }
    }

    private void FixedUpdate()
    {
        if (fall)
        {
            float gravity = 9.8f;
            // Speed rises by 9.8 per second squared and moves the platform by speed times the step.
            downVelocity += gravity * Time.fixedDeltaTime;
            
            transform.Translate(Vector3.down * downVelocity * Time.fixedDeltaTime, Space.World);
        }
    }

    private IEnumerator Fall()
    {
        yield return new WaitForSeconds(delayToFall);

        // Removing the detector stops further parenting and step events once the fall begins.
        Destroy(triggerForMove);
        transform.DetachChildren();

        body.isKinematic = false;
        // As a trigger, the falling platform no longer blocks anything it passes.
        GetComponent<Collider>().isTrigger = true;

        Destroy(gameObject, 5f);

        fall = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
    }
}
