/*
 * Chase state: the agent heads straight for the player while the last known position is kept
 * current, and aggressive sounds play at random intervals. It switches to Attack in attack range,
 * and to Search only once the player is outside both view and detection range.
 */
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class ChaseState : FSMState
    {
        private float nextSoundTimer;
        private float nextSoundTime;
        private EnemyAI enemyAI;

        public ChaseState(EnemyAI script)
        {
            stateID = FSMStateID.Chase;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            if (enemyAI.inAttackRange)
            {
                enemyAI.SetTransition(Transition.PlayerInAttackRange);
                if (enemyAI.stateDebug) Debug.Log("State -> GoTo Attack");
            }
            else 
            if(!enemyAI.inDetectionRange || enemyAI.chaseWhileInDetectionRange)
            {
                // This inner test already requires being outside detection range, so Search is
                // chosen only when the player is neither seen nor detected.
                if (!enemyAI.inViewRange && !enemyAI.inDetectionRange)
                {
                    enemyAI.SetTransition(Transition.LostPlayer);
                    if (enemyAI.stateDebug)
                        Debug.Log("State -> GoTo Search");
                }
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            enemyAI.UpdateLastKnownPlayerPosition();
            enemyAI.agent.SetDestination(player.position);
            
            // Both timers start at zero, so the first call only counts up, and the first sound
            // plays on a later call.
            if (nextSoundTimer > nextSoundTime)
            {
                enemyAI.audioManager.PlayRandomSoundFromGroup("BoarAggressive");
                GenerateNextSoundTime();
                nextSoundTimer = 0;
            }
            else
            {
                // Grows by the fixed time step on each call, whatever the actual calling rate.
                nextSoundTimer += Time.fixedDeltaTime;
            }

        }
        
        public void GenerateNextSoundTime()
        {
            //Aussuchen wann der nächste Sound abgespielt wird
            int minTime = (int) (enemyAI.TimeBeforeNextAggressiveSound.x * 1000);
            // The cast comes after the multiply, so milliseconds count: 2.7 becomes 2700 ms.
            int maxTime = (int) (enemyAI.TimeBeforeNextAggressiveSound.y * 1000);

            if (minTime == 0)
            {
                minTime = 1;
            }

            if (maxTime < minTime)
            {
                maxTime = minTime;
            }
            
            System.Random rand = new System.Random();
            // Next excludes its upper bound, hence the +1: a range of 2 to 5 seconds draws 2000 to
            // 5000 ms, which is 2.0 to 5.0 seconds.
            nextSoundTime = (rand.Next(minTime, maxTime + 1))/1000f;
        }
    }
}
