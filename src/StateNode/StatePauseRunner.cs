/*
 * A runner that can be paused. While paused, change requests are dropped. Pausing or unpausing is
 * passed on to the current node if it implements iPausable.
 */
using System;
using UnityEngine;

namespace StateMachine.Single
{
    public class StatePauseRunner : SingleStateRunner {
        bool isPaused;

        /// <summary>
        /// Re-enabling clears the flag without notifying the node.
        /// </summary>
        private void OnEnable() {
            isPaused = false;
        }

        public override void ChangeStateTo(StateNode newNode) {
            // Requests made while paused are discarded, not deferred, so a trigger firing
            // mid-pause is lost.
            if (!isPaused) {
                base.ChangeStateTo(newNode);
            }
        }

        public void StartPause() {

            iPausable pausable = GetCurrentNode as iPausable;

            Debug.Log($"Attempting pause on {gameObject.ToString()}", gameObject);

            if(pausable != null) {
                pausable.StartPause();
                Debug.Log($"Node is pausable");
            }

            // Set even when the node is not pausable, so state changes are still blocked.
            isPaused = true;
        }
        public void StopPause() {

            Debug.Log($"Attempting unpause on {gameObject.ToString()}", gameObject);

            iPausable pausable = GetCurrentNode as iPausable;

            if (pausable != null) {
                pausable.StopPause();
                Debug.Log($"Node is unpaused");
            }


            isPaused = false;
        }
    }
}
