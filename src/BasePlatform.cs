/*
 * Base for platforms that react to a step: Start subscribes the subclass's Steped to the
 * detector's someoneSteped event, so a subclass that overrides Start must call base.Start.
 */
using UnityEngine;

public abstract class BasePlatform : MonoBehaviour
{
   [SerializeField]
   public PlatformDetector triggerForMove;

    protected abstract void Steped(); 

    protected virtual void Start()
    {
        triggerForMove.someoneSteped += Steped; //= += assinar/forma implicita
    }
}
