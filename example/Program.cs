// The host's part: puts a small scene together through the Unity stand-in and runs its frames.
using System.Collections.Generic;
using StateMachine.Single;
using UnityEngine;

Scene scene = new Scene();
SingleStateRunner runner = new GameObject("Runner").AddComponent<SingleStateRunner>();
StateNode third = new GameObject("Third").AddComponent<StateNode>();
// Nodes are built last to first, since each timer needs the node it leads to.
StateNode second = Node("Second", 2f, third);
StateNode first = Node("First", 1f, second);
new GameObject("Starter").AddComponent<SSMStarter_OnStart>(("targetNode", first), ("targetRunner", runner));

// Twenty frames of 0.25 seconds give five seconds of game time.
for (int frame = 0; frame < 20; frame++) { scene.RunFrame(0.25f); }

// A node that leaves for the next one after a timer of the given length.
static StateNode Node(string name, float seconds, StateNode next) {
    Exit_Timer timer = new GameObject(name + " Timer").AddComponent<Exit_Timer>(("_timerLength", seconds), ("nextNode", next));
    return new GameObject(name).AddComponent<StateNode>(("_exitTriggers", new List<StateExitTrigger> { timer }));
}
