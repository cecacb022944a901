/*
 * Forwards Unity's Start, Update and FixedUpdate calls to overridable hooks, which do nothing
 * until a subclass overrides them.
 */
using UnityEngine;

public class FSM : MonoBehaviour
{
    void Start ()
    {
        Initialize();
    }

    void Update ()
    {
        FSMUpdate();
    }

    void FixedUpdate()
    {
        FSMFixedUpdate();
    }

    protected virtual void Initialize() { }

    protected virtual void FSMUpdate() { }

    protected virtual void FSMFixedUpdate() { }
}
