using System;
using System.Collections.Generic;
using UnityEngine;

namespace StateMachine.Single {
    /// <summary>
    /// A base for making an individual set of game logic, and for passing control to other Nodes.
    /// </summary>
    public class StateNode : MonoBehaviour {

        Action onStateEnter;
        Action onStateExit;

        /// <summary>
        /// Every entry must be non-null; each is armed on enter and disarmed on exit.
        /// </summary>
        [SerializeField] List<StateExitTrigger> _exitTriggers;

        protected virtual void Awake() {

            // The lambdas keep EnterEvents and ExitEvents virtual, so overrides run. Registered in
            // Awake, ahead of any handlers added later.
            onStateEnter += () => EnterEvents();
            onStateExit += () => ExitEvents();
        }

        /// <summary>
        /// Add an event to run when this State Node is entered. Useful for changing state values in other objects as needed.
        /// </summary>
        public void AddOnStateEnterEvent(Action newEvent) {
            onStateEnter += newEvent;
        }

        /// <summary>
        /// Remove an event that runs when this State Node is entered.
        /// </summary>
        public void RemoveOnStateEnterEvent(Action targetEvent) {
            onStateEnter -= targetEvent;
        }

        /// <summary>
        /// Run the sequence of events needed to Enter this State Node's game logic.
        /// </summary>
        /// <param name="stateRunner">The State Machine controlling this Node.</param>
        public void EnterState(SingleStateRunner stateRunner) {
            // Triggers are armed before onStateEnter runs, so enter handlers see them active.
            foreach(StateExitTrigger trigger in _exitTriggers) { 

                trigger.ExitEventInitiate(stateRunner);
            }

            if (onStateEnter != null) { onStateEnter(); }
        }
        /// <summary>
        /// Run the sequence of events needed to properly Exit this State Node.
        /// </summary>
        public void ExitState() {

            // Triggers are disarmed before the exit handlers run, so a trigger cannot request a
            // change from a node that is leaving.
            foreach (StateExitTrigger trigger in _exitTriggers) {
                trigger.ExitEventTerminate();
            }

            if (onStateExit != null) { onStateExit(); }
        }

        protected virtual void EnterEvents() {
            Debug.Log($"Enter Node: {gameObject.name} at {Time.time}", gameObject);
        }
        protected virtual void ExitEvents() {
            Debug.Log($"Exit Node: {gameObject.name} at {Time.time}", gameObject);
        }
    }
}
