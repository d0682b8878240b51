/*
 * Mirrors the component's enabled flag into the animator's "State" bool: true on enable, false on
 * disable.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class DuoStateMotor : MonoBehaviour
{
    [SerializeField] private Animator animator;

    private void OnEnable()
    {
        animator.SetBool("State", true);
    }

    public void OnDisable()
    {
        animator.SetBool("State", false);
    }
}
