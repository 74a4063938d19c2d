/*
 * Runs one node at a time. A change request starts a coroutine that exits the current node, waits
 * one frame, enters the new node, and then records it as current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StateMachine.Single {

    /// <summary>
    /// A basic state machine Runner, created for single-flow events, such as cutscenes.
    /// </summary>
    public class SingleStateRunner : MonoBehaviour {

        [SerializeField] StateNode _currentNode;
        Coroutine _stateSwitchRoutine;

        public virtual void ChangeStateTo(StateNode newNode) {

            // Requests that arrive while a switch is pending are dropped, not queued, so only the
            // first one takes effect.
            if (_stateSwitchRoutine == null) {

                _stateSwitchRoutine = StartCoroutine(StateSwitcher(newNode));
            }
        }

        IEnumerator StateSwitcher(StateNode targetNode) {

            if(_currentNode != null) { _currentNode.ExitState(); }

            yield return null;
            targetNode.EnterState(this);
            _currentNode = targetNode;
            _stateSwitchRoutine = null;
        }

        protected StateNode GetCurrentNode { get { return _currentNode; } }
    }
}
