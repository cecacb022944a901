/*
 * The states an enemy FSM can be in; None is what GetOutputState returns for a missing transition.
 */
namespace Scripts.Enemies.BoarsStealth
{
    public enum FSMStateID
    {
        None,
        Sleep,
        WakeUp,
        Patrol,
        Notice,
        Search,
        Chase,
        Attack
    }
}
