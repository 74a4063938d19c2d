/*
 * When the scene starts, asks the runner to switch into the chosen node, which begins the flow.
 */
using System;
using UnityEngine;

namespace StateMachine.Single
{
    public class SSMStarter_OnStart : MonoBehaviour
    {
        [SerializeField] StateNode targetNode;
        [SerializeField] SingleStateRunner targetRunner; 

        public void Start() {
            targetRunner.ChangeStateTo(targetNode);
        }
    }
}
