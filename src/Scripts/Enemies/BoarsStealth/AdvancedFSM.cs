/*
 * Holds the FSM's states by ID along with the current one, and switches the current state when a
 * transition is performed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scripts.Enemies.BoarsStealth
{
    public class AdvancedFSM : FSM
    {
        private Dictionary<FSMStateID, FSMState> fsmStates = new Dictionary<FSMStateID, FSMState>();

        public FSMState CurrentState { get; private set; }

        /// <summary>
        /// The first state added becomes the current state.
        /// </summary>
        public void AddFSMState(FSMState fsmState)
        {
            if (CurrentState == null)
            {
                CurrentState = fsmState;
            }

            // A later state with the same ID replaces the earlier one in the map, but CurrentState
            // keeps whichever state was added first.
            fsmStates[fsmState.ID] = fsmState;
        }

        public void PerformTransition(Transition transition)
        {
            FSMState nextState;
            // Needs at least one added state, or CurrentState is null. An unknown transition gives
            // None, and unless a state with ID None was added, the lookup fails, the error is
            // logged and the state stays the same.
            if (!fsmStates.TryGetValue(CurrentState.GetOutputState(transition), out nextState))
            {
                Debug.LogError("FSM: state " + CurrentState.ID + " has no transition " + transition);
                return;
            }

            CurrentState = nextState;
        }
    }
}
