/*
 * When a collider enters, deals damage to its HealthController if its tag is one of CheckTags,
 * passing this trigger's position as the hit origin.
 */
using UnityEngine;

public class DamageTrigger : MonoBehaviour
{
    public int damage = 0;
    public string[] CheckTags;

    private void OnTriggerEnter(Collider other)
    {
        HealthController health = other.GetComponent<HealthController>();
        if (health != null)
            foreach (string tag in CheckTags)
                if (other.CompareTag(tag))
                    health.TakeDmg(transform.position, damage);
    }
}
