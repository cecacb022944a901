/*
 * Patrol state: the agent walks from waypoint to waypoint and plays passive sounds at random
 * intervals. If the player is not in stealth, being in detection range but out of view leads to
 * Notice, while being in view leads to Chase.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class PatrolState : FSMState
    {
        private float nextSoundTimer;
        private float nextSoundTime;
        private EnemyAI enemyAI;

        /// <summary>
        /// The waypoints passed here are not kept; Act reads waypoints through the EnemyAI.
        /// </summary>
        public PatrolState(EnemyAI script, List<Transform> waypoints)
        {
            stateID = FSMStateID.Patrol;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            // Notice is tested first, and it needs detection without sight, so a player who is
            // seen goes to Chase instead.
            if ((enemyAI.inDetectionRange && !enemyAI.inViewRange) && !enemyAI.playerStealth.IsStealth())
            {
                enemyAI.SetTransition(Transition.NoticePlayer);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> Go To Notice");
            }
            else 
                if (enemyAI.inViewRange && !enemyAI.playerStealth.IsStealth())
            {
                enemyAI.SetTransition(Transition.PlayerInViewRange);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> Go To Chase");
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            // Within half a unit, the next waypoint is taken; the destination is set again on
            // every call.
            if (enemyAI.DistanceToWaypoint() <= 0.5f)
            {
                enemyAI.GetNextWaypoint();
            }
            enemyAI.agent.SetDestination(enemyAI.CurrentWaypoint().position);

            // Starting from zero, the first call only counts up, so the first sound comes on the
            // second call at the earliest.
            if (nextSoundTimer > nextSoundTime)
            {
                enemyAI.audioManager.PlayRandomSoundFromGroup("BoarPassive");
                GenerateNextSoundTime();
                nextSoundTimer = 0;
            }
            else
            {
                nextSoundTimer += Time.fixedDeltaTime;
            }

        }

        public void GenerateNextSoundTime()
        {
            //choose the next passive sound time
            int minTime = (int) (enemyAI.TimeBeforeNextPassiveSound.x * 1000);
            // The cast truncates after multiplying, so 3.9 s becomes 3900 ms. 0 is raised to 1 ms
            // and max is lifted to min.
            int maxTime = (int) (enemyAI.TimeBeforeNextPassiveSound.y * 1000);

            if (minTime == 0)
            {
                minTime = 1;
            }

            if (maxTime < minTime)
            {
                maxTime = minTime;
            }
            
            System.Random rand = new System.Random();
            // The exclusive upper bound is why +1 is added to include maxTime: 1 to 3 seconds
            // draws 1000 to 3000 ms.
            nextSoundTime = (rand.Next(minTime, maxTime + 1))/1000f;
        }
    }
}
