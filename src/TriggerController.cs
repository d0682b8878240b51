using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's switchboard: switches report their state under a key and KeyMotors read it.
/// </summary>
public class TriggerController : MonoBehaviour
{
    public static TriggerController instance;

    private Dictionary<int, bool> states = new Dictionary<int, bool>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// False for a key that nothing reported.
    /// </summary>
    public bool GetStateOfKey(int key)
    {
        return states.TryGetValue(key, out bool state) && state;
    }

    public void SetStateOfKey(int key, bool state)
    {
        states[key] = state;
    }
}
