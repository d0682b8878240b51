using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loops through pointsToGo in order, moving at a constant speed.
/// </summary>
public class MovingPlatform : BasePlatform
{
    [SerializeField]
    private GameObject[] pointsToGo;
    [SerializeField]
    private float speed;
    [SerializeField]
    private List<GameObject> carrying;

    private const float EPSILON = 0.1f;// constante pequena
    private int currentPointToGo = 0;
    private Vector3 currentDirectionToMove;

    protected override void Start()
    {
        // Starts at the first point; the direction is set when the check passes in the first
        // FixedUpdate.
        transform.position = pointsToGo[0].transform.position;
        base.Start();
    }

    protected override void Steped()
    {
       
    }

    private void FixedUpdate()
    {
        // A point counts as reached within EPSILON or within one step, speed × timestep, so a fast
        // platform cannot pass it.
        if (Vector3.Distance(pointsToGo[currentPointToGo].transform.position, transform.position) < Mathf.Max(EPSILON, speed * Time.deltaTime))
        {
            currentPointToGo = (currentPointToGo + 1)%pointsToGo.Length;
            currentDirectionToMove = pointsToGo[currentPointToGo].transform.position - transform.position;
        }

        // The direction is in world space, so a rotated platform keeps to its path.
        transform.Translate(currentDirectionToMove.normalized * speed * Time.deltaTime, Space.World);
    }
}
