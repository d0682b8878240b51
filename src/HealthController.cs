/*
 * Tracks hit points. Start fills them to maxHealth and caches the protection wait. An accepted hit
 * raises TookDamage, then either raises Death when health is zero or below, or starts Protect.
 * Protect ignores further damage for invulnerabilityWindow seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealthController : MonoBehaviour
{
    //Delegates
    public delegate void TookDamageDelegate( Vector3 incPos );
    public TookDamageDelegate TookDamage;

    public delegate void DeathDelegate();
    public DeathDelegate Death;

    //Properties 
    public bool Alive => currentHealth > 0;
    public bool Invulnerable { get; private set; }

    //Values
    public int currentHealth;
    public int maxHealth;
    [SerializeField]
    private float invulnerabilityWindow = 0.5f;

    //WaitForSeconds to reduce memory cost
    private WaitForSeconds windowOfProtection;

    void Start()
    {
        HealToFull();
        windowOfProtection = new WaitForSeconds(invulnerabilityWindow);
    }

    public void HealToFull()
    {
        currentHealth = maxHealth;
    }

    /// <summary>
    /// A hit that leaves health at zero or below raises Death and starts no protection window.
    /// </summary>
    public void TakeDmg(Vector3 incPos, int value)
    {
        if (!Invulnerable)
        {
            currentHealth -= value;
            TookDamage?.Invoke(incPos);

            if (!Alive)
                Death?.Invoke();
            else
                StartCoroutine(Protect());
        }
    }

    public void Heal(int value)
    {
        // Overhealing is cut back to the cap; for example 8 of 10 healed by 5 ends at 10.
        currentHealth += value;
        if (currentHealth > maxHealth) 
        {
            HealToFull();
        }
    }

    private IEnumerator Protect()
    {
        Invulnerable = true;
        yield return windowOfProtection;
        Invulnerable = false;
    }
}
