using System;
using UnityEngine;

namespace StateMachine.Single {
    /// <summary>
    /// A State Node that exposes actions invoked when it is entered and exited.
    /// </summary>
    public class SNP_EventHandler : StateNodePausable {

        public Action onEnter;
        public Action onExit;

        protected override void EnterEvents() {
            // Base runs first on enter and last on exit, so the node's log lines bracket the
            // subscribers.
            base.EnterEvents();

            // Null when nothing is subscribed.
            if (onEnter != null) {
                onEnter();
            }
        }
        protected override void ExitEvents() {

            if (onExit != null) {
                onExit();
            }

            base.ExitEvents();
        }
    }
}
