/*
 * Start turns its own collider into a trigger. Any collider that enters is parented to
 * transformForParenting, so it rides along, and someoneSteped fires. Leaving moves it back to the
 * scene root.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class PlatformDetector : MonoBehaviour
{
    [SerializeField]
    private Collider detectorTrigger;

    [SerializeField]
    private Transform transformForParenting;

    public SomeoneStepedDelegate someoneSteped;
    public delegate void SomeoneStepedDelegate();

    void Start()
    {
        detectorTrigger = GetComponent<Collider>();
        detectorTrigger.isTrigger = true;
    }


    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.name + " Entrou");
        other.transform.SetParent(transformForParenting);

        someoneSteped?.Invoke();
    }

    private void OnTriggerExit(Collider other)
    {
        Debug.Log("Saiu");
        other.transform.SetParent(null);
    }
}
