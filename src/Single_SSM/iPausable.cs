/*
 * Lets a runner suspend and later resume a node's activity.
 */
using System;
using UnityEngine;

namespace StateMachine.Single
{
    public interface iPausable
    {
        void StartPause();
        void StopPause();
    }
}
