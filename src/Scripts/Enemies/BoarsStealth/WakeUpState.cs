/*
 * Wake-up state: it counts fixed time steps for wakeUpAnimationLength, then requests Patrol and
 * resets its timer. Boars not set to start asleep request Patrol at once.
 */
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class WakeUpState : FSMState
    {
        private EnemyAI enemyAI;
        private float animationDoneTimer = 0f;

        public WakeUpState(EnemyAI script)
        {
            stateID = FSMStateID.WakeUp;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            if (!enemyAI.startInSleepState)
            {
                enemyAI.SetTransition(Transition.GoToPatrol);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Patrol");
            }

            // This check also runs after the one above, so both can request Patrol in the same
            // call.
            if (animationDoneTimer >= enemyAI.wakeUpAnimationLength)
            {
                enemyAI.SetTransition(Transition.GoToPatrol);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Patrol");
                // Resetting makes this state wait the full animation again if it is entered again.
                ResetAnimationTimer();
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            if (animationDoneTimer < enemyAI.wakeUpAnimationLength)
            {
                animationDoneTimer += Time.fixedDeltaTime;
            }
        }

        private void ResetAnimationTimer()
        {
            animationDoneTimer = 0f;
        }
    }
}
