using UnityEngine;

/// <summary>
/// Base of every switch: an on/off state that reports each change to the TriggerController under
/// its key.
/// </summary>
public class RedstoneController : MonoBehaviour
{
    [SerializeField] private int key;

    public bool Active { get; private set; }

    public void Activate()
    {
        SetState(true);
    }

    public void Deactivate()
    {
        SetState(false);
    }

    public void ChangeState()
    {
        SetState(!Active);
    }

    public void KeepState(bool state)
    {
        SetState(state);
    }

    private void SetState(bool state)
    {
        if (state != Active)
        {
            Active = state;
            TriggerController.instance.SetStateOfKey(key, state);
        }
    }
}
