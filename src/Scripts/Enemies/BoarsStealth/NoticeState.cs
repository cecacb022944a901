/*
 * Notice state: it counts fixed time steps until noticeAnimationLength is reached, then requests
 * the Search transition.
 */
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class NoticeState : FSMState
    {
        private float animationDoneTimer;
        private EnemyAI enemyAI;

        public NoticeState(EnemyAI script)
        {
            stateID = FSMStateID.Notice;
            enemyAI = script;
        }

        public override void Reason(Transform player, Transform npc)
        {
            if (animationDoneTimer >= enemyAI.noticeAnimationLength)
            {
                enemyAI.SetTransition(Transition.GoSearch);
                if(enemyAI.stateDebug) Debug.Log("State -> GoTo Search");
            }
        }

        public override void Act(Transform player, Transform npc)
        {
            // The timer stops growing once it reaches the animation length; neither Reason nor Act
            // resets it.
            if (animationDoneTimer < enemyAI.noticeAnimationLength)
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
