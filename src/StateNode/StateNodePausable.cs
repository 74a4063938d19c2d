using System;
using UnityEngine;

namespace StateMachine.Single {
    /// <summary>
    /// A State Node with additional functionality for pausing scene events, such as player movement.
    /// </summary>
    public class StateNodePausable : StateNode, iPausable {

        /// <summary>
        /// Empty hooks; subclasses override them to stop and restart their listeners.
        /// </summary>
        protected virtual void TerminateEventListener() { }
        protected virtual void InitiateEventListener() { }

        /// <summary>
        /// Pausing terminates listeners; unpausing initiates them again.
        /// </summary>
        public void StartPause() {
            TerminateEventListener();
        }

        public void StopPause() {
            InitiateEventListener();
        }

    }
}
