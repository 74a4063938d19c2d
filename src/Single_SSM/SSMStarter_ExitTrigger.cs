/*
 * Binds one exit trigger to a runner while this component is enabled. Enabling starts the trigger
 * with the runner. Disabling stops it.
 */
using System;
using UnityEngine;

namespace StateMachine.Single
{
    public class SSMStarter_ExitTrigger : MonoBehaviour {
        [SerializeField] SingleStateRunner _targetRunner;
        [SerializeField] StateExitTrigger _exitTrigger;

        private void OnEnable() {
            SubscribeEvent(_targetRunner);
        }
        private void OnDisable() {
            UnsubscribeEvent();
        }

        protected virtual void SubscribeEvent(SingleStateRunner stateRunner) {
            _exitTrigger.ExitEventInitiate(stateRunner);
        }
        protected virtual void UnsubscribeEvent() {
            _exitTrigger.ExitEventTerminate();
        }

        /// <summary>
        /// Starts the trigger again without stopping it first, so a timer trigger restarts its
        /// countdown.
        /// </summary>
        public void ResubscribeEvents() { SubscribeEvent(_targetRunner); }
    }
}
