/*
 * Sleep state: a boar not set to start asleep wakes at once. Otherwise, once IsSleeping turns
 * false, it waits timeToWakeUp seconds, then plays the awaken sound and requests the WakeUp
 * transition.
 */
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class SleepState : FSMState
    {
        private EnemyAI enemyAI;
        private float wakeUpTimer;

        public SleepState(EnemyAI script)
        {
            stateID = FSMStateID.Sleep;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            if (!enemyAI.startInSleepState)
            {
                enemyAI.SetTransition(Transition.WakingUp);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Wakeup");
            } else if (!enemyAI.IsSleeping() && wakeUpTimer > enemyAI.timeToWakeUp)
            {
                enemyAI.SetTransition(Transition.WakingUp);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Wakeup");
                enemyAI.audioManager.PlaySound("BoarAwaken");
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            if (!enemyAI.IsSleeping())
            {
                // Counts frame time, not the fixed step, and only while IsSleeping is false;
                // nothing here resets it.
                wakeUpTimer += Time.deltaTime;
            }
        }
    }
}
