using System.Collections.Generic;
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    /// <summary>
    /// A state of the FSM and the transitions that lead out of it.
    /// </summary>
    public abstract class FSMState
    {
        private Dictionary<Transition, FSMStateID> map = new Dictionary<Transition, FSMStateID>();
        protected FSMStateID stateID;

        public FSMStateID ID { get { return stateID; } }

        public void AddTransition(Transition transition, FSMStateID id)
        {
            map[transition] = id;
        }

        /// <summary>
        /// The state the transition leads to, or None when this state has no such transition.
        /// </summary>
        public FSMStateID GetOutputState(Transition transition)
        {
            FSMStateID id;
            map.TryGetValue(transition, out id);
            return id;
        }

        public abstract void Reason(Transform player, Transform npc);

        public abstract void Act(Transform player, Transform npc);
    }
}
