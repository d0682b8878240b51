using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires at the player from a fixed point while the player is within aggroDistance, until its
/// health runs out.
/// </summary>
[RequireComponent(typeof(HealthController), typeof(Animator))]
public class PatrolEnemy : MonoBehaviour
{
    [SerializeField]
    private float aggroDistance;
    [SerializeField]
    private HealthController health;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private float delayBetweenDecisions;
    [SerializeField]
    private GameObject playerTransform;
    [SerializeField]
    private GameObject bullets;
    [SerializeField]
    private Transform spawnBulletPos;

    private WaitForSeconds decisionDelay;

    private void Start()
    {
        health = GetComponent<HealthController>();
        animator = GetComponent<Animator>();

        decisionDelay = new WaitForSeconds(delayBetweenDecisions);

        // Needs an object tagged "Player" in the scene, or the distance check will throw.
        playerTransform = GameObject.FindGameObjectWithTag("Player");
        StartCoroutine( TakeDecision() );
    }

    private IEnumerator TakeDecision()
    {
        while( health.Alive )
        {
            bool aggro = false; 

            // Waiting first means the first shot comes no earlier than delayBetweenDecisions after
            // spawn.
            yield return decisionDelay;

            //funcao pra definir a interação entre o inimigo e o player
            if( Vector3.Distance(transform.position, playerTransform.transform.position) <= aggroDistance)
            {
                aggro = true;
            }

            // Alive is checked again after the wait, so a dead enemy does not fire.
            if( aggro && health.Alive )
            {
                Vector3 targetPosition = new Vector3(playerTransform.transform.position.x, transform.position.y, playerTransform.transform.position.z);

                // Faces the player, so the bullet takes the spawn point's rotation toward it.
                transform.LookAt(targetPosition);
                Instantiate(bullets, spawnBulletPos.position, spawnBulletPos.rotation);
            }
        }
    }

}
