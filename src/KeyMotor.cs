/*
 * Each LateUpdate, enables or disables the slave behaviour to match the state TriggerController
 * reports for key.
 */
using UnityEngine;

public class KeyMotor : MonoBehaviour
{
    [SerializeField] private int key;
    [SerializeField] private MonoBehaviour slave;

    private void LateUpdate()
    {
        slave.enabled = TriggerController.instance.GetStateOfKey(key);
    }
}
