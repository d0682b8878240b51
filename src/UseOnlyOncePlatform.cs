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
    private bool tramble;
    private bool fall;
    private float downVelocity = 0;

    protected override void Start()
    {
        body = GetComponent<Rigidbody>();

        body.useGravity = false;
        // Stays kinematic until it falls, so physics does not move it before then.
        body.isKinematic = true;
        
        base.Start();
    }

    protected override void Steped()
    {
        // tramble makes only the first step start the fall.
        if(tramble == false)
        {
            tramble = true;
            StartCoroutine(Fall());
        }
    }

    private void FixedUpdate()
    {
        if (fall)
        {
            float osDosKrl = 9.8f;
            // Speed rises by 9.8 per second squared and moves the platform by speed times the step.
            downVelocity += osDosKrl * Time.fixedDeltaTime;
            
            transform.Translate(Vector3.down * downVelocity * Time.fixedDeltaTime, Space.World);
        }
    }

    private IEnumerator Fall()
    {
        yield return new WaitForSeconds(delayToFall);

        Destroy(triggerForMove);
        // Riders are released before the fall so they are not carried down.
        transform.DetachChildren();

        body.isKinematic = false;
        // Becomes a trigger so it falls through whatever is beneath it.
        GetComponent<Collider>().isTrigger = true;

        Destroy(gameObject, 5f);

        fall = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
    }
}
