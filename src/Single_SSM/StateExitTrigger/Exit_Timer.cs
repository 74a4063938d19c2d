/*
 * An exit trigger that moves the runner to its next node a set number of seconds after its node is
 * entered, unless the node exits first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StateMachine.Single {

    public class Exit_Timer : StateExitTrigger {
        [SerializeField] private float _timerLength;
        private Coroutine _timer;
        private bool _isRunning;

        public override void ExitEventInitiate(SingleStateRunner stateRunner) {
            base.ExitEventInitiate(stateRunner);

            // Any earlier countdown is stopped before a new one starts, so calling initiate again
            // resets the timer instead of running two.
            if (_timer != null) { StopCoroutine(_timer); }

            _isRunning = true;
            _timer = StartCoroutine(IE_Timer(_timerLength));
        }
        public override void ExitEventTerminate() {
            _isRunning = false;

            if (_timer != null) { StopCoroutine(_timer); }

            base.ExitEventTerminate();
        }

        IEnumerator IE_Timer(float waitTime) {

            // WaitForSeconds uses scaled time, so a time scale of zero stalls the countdown.
            yield return new WaitForSeconds(waitTime);
            if (_isRunning) {

                TriggerStateChange();
            }
        }
    }

}
