using System;
using UnityEngine;

namespace StateMachine.Single
{
    public class SSMStarter_ExitTrigger : MonoBehaviour {
        [SerializeField] SingleStateRunner _targetRunner;
        [SerializeField] StateExitTrigger _exitTrigger;

        private void OnEnable() {
            SubscriberEvent(_targetRunner);
        }
        private void OnDisable() {
            DesubscriberEvent();
        }

        protected virtual void SubscriberEvent(SingleStateRunner stateRunner) {
            _exitTrigger.ExitEventInitiate(stateRunner);
        }
        protected virtual void DesubscriberEvent() {
            _exitTrigger.ExitEventTerminate();
        }

        public void ResubscribeEvents() { SubscriberEvent(_targetRunner); }
    }
}
