/*
 * A base for reacting to an event-handler node. While enabled, it hooks its two virtual methods
 * into the node's enter and exit actions, and subclasses override them.
 */
using System;
using UnityEngine;

namespace StateMachine.Single
{
    public class SNPEvent_Modifier : MonoBehaviour
    {
        [SerializeField] SNP_EventHandler _targetNode;

        private void OnEnable() {
            _targetNode.onEnter += OnEnterEvent;
            _targetNode.onExit += OnExitEvent;
        }
        private void OnDisable() {
            // Unhooking here stops a disabled component from still receiving callbacks.
            _targetNode.onEnter -= OnEnterEvent;
            _targetNode.onExit -= OnExitEvent;
        }

        protected virtual void OnEnterEvent() {
        }
        protected virtual void OnExitEvent() {
        }
    }
}
