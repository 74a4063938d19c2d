using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace StateMachine.Single.Tests {
    /// <summary>
    /// Scenes put together through the Unity stand-in. One class, so that no two scenes run at once.
    /// </summary>
    public class StateMachineTests {
        /// <summary>
        /// A field initializer makes Scene.current point at this scene, with time at zero, before
        /// any test adds a component; xUnit builds a new instance for each test, so every test gets
        /// a fresh scene.
        /// </summary>
        readonly Scene _scene = new Scene();
        /// <summary>
        /// Gets "enter name" and "exit name" in the order the node events fire.
        /// </summary>
        readonly List<string> _log = new List<string>();

        /// <summary>
        /// Holds the runner it was initiated with and clears it on terminate, so a test can see
        /// whether the node passed its runner on and later let go.
        /// </summary>
        public class TriggerProbe : StateExitTrigger {
            public SingleStateRunner runner;

            public override void ExitEventInitiate(SingleStateRunner stateRunner) { runner = stateRunner; }
            public override void ExitEventTerminate() { runner = null; }
        }

        /// <summary>
        /// Records its pause hooks in call order.
        /// </summary>
        public class PausableNode : StateNodePausable {
            public readonly List<string> calls = new List<string>();

            protected override void TerminateEventListener() { calls.Add("terminate"); }
            protected override void InitiateEventListener() { calls.Add("initiate"); }
        }

        public class Modifier : SNPEvent_Modifier {
            public readonly List<string> calls = new List<string>();

            protected override void OnEnterEvent() { calls.Add("enter"); }
            protected override void OnExitEvent() { calls.Add("exit"); }
        }

        /// <summary>
        /// Each component gets its own GameObject named after its type, so SetActive on one leaves
        /// the others running.
        /// </summary>
        static T Add<T>(params (string, object)[] fields) where T : MonoBehaviour, new() {
            return new GameObject(typeof(T).Name).AddComponent<T>(fields);
        }

        /// <summary>
        /// The triggers are copied into a new list that Fill sets as the node's serialized
        /// _exitTriggers.
        /// </summary>
        SNP_EventHandler Node(string name, params StateExitTrigger[] triggers) {
            SNP_EventHandler node = Add<SNP_EventHandler>(("_exitTriggers", new List<StateExitTrigger>(triggers)));
            node.onEnter += () => _log.Add("enter " + name);
            node.onExit += () => _log.Add("exit " + name);
            return node;
        }

        /// <summary>
        /// Four frames make one second of game time, so a 1-second timer spans four frames.
        /// </summary>
        void Frames(int count) {
            for (int i = 0; i < count; i++) { _scene.RunFrame(0.25f); }
        }

        /// <summary>
        /// One frame after each change, because entry is expected on the frame after ChangeStateTo.
        /// </summary>
        void Visit(SingleStateRunner runner, params StateNode[] nodes) {
            foreach (StateNode node in nodes) { runner.ChangeStateTo(node); Frames(1); }
        }

        [Fact]
        public void StarterEntersFirstNodeOnStartAndTimerMovesOnWhenUp() {
            SNP_EventHandler second = Node("second");
            SNP_EventHandler first = Node("first", Add<Exit_Timer>(("_timerLength", 1f), ("nextNode", second)));
            Add<SSMStarter_OnStart>(("targetNode", first), ("targetRunner", Add<SingleStateRunner>()));

            // Start runs on the first frame. The exit is expected on the sixth frame, at time 1.5,
            // and the entry one frame later.
            Frames(5);
            Assert.Equal(new[] { "enter first" }, _log);
            Frames(1);
            Assert.Equal(new[] { "enter first", "exit first" }, _log);
            Frames(1);
            Assert.Equal(new[] { "enter first", "exit first", "enter second" }, _log);
        }

        [Fact]
        public void ChangeStateToLeavesAtOnceEntersNextFrameAndIgnoresASecondCallMeanwhile() {
            SingleStateRunner runner = Add<SingleStateRunner>();
            Visit(runner, Node("a"));

            runner.ChangeStateTo(Node("b"));
            // This call comes before b is entered and is expected to be dropped, so c never shows
            // in the log.
            runner.ChangeStateTo(Node("c"));
            Assert.Equal(new[] { "enter a", "exit a" }, _log);
            Frames(2);
            Assert.Equal(new[] { "enter a", "exit a", "enter b" }, _log);
        }

        [Fact]
        public void NodeInitiatesAndTerminatesItsTriggersAndRunsItsEnterEvents() {
            TriggerProbe one = Add<TriggerProbe>(), two = Add<TriggerProbe>();
            StateNode node = Add<StateNode>(("_exitTriggers", new List<StateExitTrigger> { one, two }));
            SingleStateRunner runner = Add<SingleStateRunner>();
            int entered = 0;
            Action count = () => entered++;
            node.AddOnStateEnterEvent(count);

            node.EnterState(runner);
            Assert.Equal(1, entered);
            Assert.Same(runner, one.runner);
            Assert.Same(runner, two.runner);
            node.ExitState();
            Assert.Null(one.runner);
            Assert.Null(two.runner);
            node.RemoveOnStateEnterEvent(count);
            node.EnterState(runner);
            Assert.Equal(1, entered);
        }

        [Fact]
        public void TimerDoesNothingOnceItsNodeIsLeft() {
            SingleStateRunner runner = Add<SingleStateRunner>();
            Visit(runner, Node("first", Add<Exit_Timer>(("_timerLength", 1f), ("nextNode", Node("next")))), Node("other"));

            // Eight frames are two seconds, twice the timer, and "next" must still not be entered.
            Frames(8);
            Assert.Equal(new[] { "enter first", "exit first", "enter other" }, _log);
        }

        [Fact]
        public void ExitTriggerStarterInitiatesWhenEnabledTerminatesWhenDisabledAndResubscribes() {
            SNP_EventHandler first = Node("first");
            SSMStarter_ExitTrigger starter = Add<SSMStarter_ExitTrigger>(("_targetRunner", Add<SingleStateRunner>()),
                ("_exitTrigger", Add<Exit_Timer>(("_timerLength", 0.5f), ("nextNode", first))));

            Frames(3);
            starter.ResubscribeEvents();
            Frames(1);
            starter.gameObject.SetActive(false);
            // Four frames while disabled are twice the 0.5-second timer, yet no second entry is
            // expected.
            Frames(4);
            Assert.Equal(new[] { "enter first" }, _log);
            // Resubscribing while inactive is still expected to start the trigger again.
            starter.ResubscribeEvents();
            Frames(3);
            Assert.Equal(new[] { "enter first", "exit first", "enter first" }, _log);
        }

        [Fact]
        public void PauseRunsTheNodeHooksAndHoldsChangesUntilStopped() {
            StatePauseRunner runner = Add<StatePauseRunner>();
            PausableNode node = Add<PausableNode>();
            Visit(runner, Add<StateNode>());
            runner.StartPause();
            runner.StopPause();
            Visit(runner, node);

            // Pausing is expected to terminate the node and hold the change, so "other" stays
            // unentered.
            runner.StartPause();
            Visit(runner, Node("other"));
            Assert.Equal(new[] { "terminate" }, node.calls);
            Assert.Empty(_log);
            runner.StopPause();
            // Node creates a new node here, and only this one is expected to be entered.
            Visit(runner, Node("other"));
            Assert.Equal(new[] { "terminate", "initiate" }, node.calls);
            Assert.Equal(new[] { "enter other" }, _log);
        }

        [Fact]
        public void ModifierRunsOnItsNodesEntryAndExitWhileEnabled() {
            SingleStateRunner runner = Add<SingleStateRunner>();
            SNP_EventHandler node = Node("node"), other = Node("other");
            Modifier modifier = Add<Modifier>(("_targetNode", node));

            Visit(runner, node, other);
            // Once disabled, the modifier must record nothing more, so the second visit adds no
            // calls.
            modifier.gameObject.SetActive(false);
            Visit(runner, node, other);
            Assert.Equal(new[] { "enter", "exit" }, modifier.calls);
        }
    }
}
