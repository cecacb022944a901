/*
 * The events that move an FSM between states; FSMState.AddTransition maps each event to the state
 * it leads to.
 */
namespace Scripts.Enemies.BoarsStealth
{
    public enum Transition
    {
        None,
        WakingUp,
        GoToPatrol,
        NoticePlayer,
        PlayerInViewRange,
        GoSearch,
        NothingThere,
        LostPlayer,
        PlayerInAttackRange,
        PlayerLeftAttackRange
    }
}
