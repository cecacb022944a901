/*
 * Attack state of the boar AI. Each step it steers the agent toward the player's freshly updated
 * last known position. It switches to Chase when the player is out of attack range but still in
 * view, and to Search when the player is out of both.
 */
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class AttackState : FSMState
    {
        private EnemyAI enemyAI;

        public AttackState(EnemyAI script)
        {
            stateID = FSMStateID.Attack;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            // While the player stays in attack range, this state holds, whatever the view range
            // reports.
            if (!enemyAI.inAttackRange && enemyAI.inViewRange)
            {
                enemyAI.SetTransition(Transition.PlayerLeftAttackRange);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Chase");
            }
            else if (!enemyAI.inViewRange && !enemyAI.inAttackRange)
            {
                enemyAI.SetTransition(Transition.LostPlayer);
                if (enemyAI.stateDebug)
                    Debug.Log("State -> GoTo Search");
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            enemyAI.UpdateLastKnownPlayerPosition();
            enemyAI.agent.SetDestination(enemyAI.playerLastKnownPosition);
        }
    }
}
