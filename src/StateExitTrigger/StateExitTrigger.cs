using System;
using UnityEngine;

namespace StateMachine.Single {
    /// <summary>
    /// Base class for a trigger method that causes a State Node to exit.
    /// <para>Inherit from this class to make a custom StateExitTrigger.</para>
    /// </summary>
    public class StateExitTrigger : MonoBehaviour {
        /// <summary>
        /// The node requested from the runner when this trigger fires.
        /// </summary>
        [SerializeField] StateNode nextNode;

        /// <summary>
        /// Set only between initiate and terminate; null means the trigger is inactive.
        /// </summary>
        SingleStateRunner targetRunner;

        /// <summary>
        /// Called when a State Node begins its EnterState() method, and before the Node's onStateEnter action is invoked.
        /// </summary>
        /// <param name="stateRunner">The State Machine attached to this StateExitTrigger's StateNode.</param>
        public virtual void ExitEventInitiate(SingleStateRunner stateRunner) {
            targetRunner = stateRunner;
        }
        /// <summary>
        /// Called when a State Node begins its ExitState() method, and before the Node's onStateExit action is invoked.
        /// </summary>
        public virtual void ExitEventTerminate() {
            targetRunner = null;

        }

        /// <summary>
        /// Only valid while initiated; targetRunner is null otherwise.
        /// </summary>
        protected void TriggerStateChange() {

            Debug.Log($"Triggering exit from object {gameObject.name}", gameObject);
            targetRunner.ChangeStateTo(nextNode);
        }

        /// <summary>
        /// True only between ExitEventInitiate and ExitEventTerminate.
        /// </summary>
        protected bool GetIsRunning() { return targetRunner != null; }
    }
}
