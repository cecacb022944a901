/*
 * Search state: the agent walks to the player's last known position. On arrival that position is
 * cleared to Vector3.zero, which Reason reads as nothing left and answers with a Patrol
 * transition. A player seen outside stealth, or detected while chaseWhileInDetectionRange is set,
 * causes a Chase transition instead. Passive sounds play at random intervals meanwhile.
 */
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class SearchState : FSMState
    {
        private float nextSoundTimer;
        private float nextSoundTime;
        private EnemyAI enemyAI;

        public SearchState(EnemyAI script)
        {
            stateID = FSMStateID.Search;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            //Nothing left here? -> GoTo Patrol
            if (enemyAI.playerLastKnownPosition == Vector3.zero)
            {
                enemyAI.SetTransition(Transition.NothingThere);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Patrol");
            }

            //See a player? -> GoTo Chase
            if ((enemyAI.inViewRange && !enemyAI.playerStealth.IsStealth()) || 
                (enemyAI.chaseWhileInDetectionRange && enemyAI.inDetectionRange))
            {
                enemyAI.SetTransition(Transition.PlayerInViewRange);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Chase");
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            //Go to last known player Position and look around a bit
            enemyAI.agent.SetDestination(enemyAI.playerLastKnownPosition);

            // Within one unit of the spot, the search there counts as done.
            if (Vector3.Distance(enemyAI.transform.position, enemyAI.playerLastKnownPosition) <= 1f)
            {
                enemyAI.playerLastKnownPosition = Vector3.zero;
            }

            //Update lastknownplayerposition, if player in detection Range
            if (enemyAI.inDetectionRange)
                if (!enemyAI.playerStealth.IsStealth())
                    enemyAI.UpdateLastKnownPlayerPosition();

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
            //Zufallsintervall für den nächsten Sound
            int minTime = (int) (enemyAI.TimeBeforeNextPassiveSound.x * 1000);
            // Milliseconds count, since the cast comes after * 1000. 0 becomes 1 ms.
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
            // Draws a whole number of milliseconds between min and max inclusive, then divides by
            // 1000 to get seconds.
            nextSoundTime = (rand.Next(minTime, maxTime + 1))/1000f;
        }
    }
}
