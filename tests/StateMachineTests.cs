using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace StateMachine.Single.Tests {
    /// <summary>
    /// Scenes put together through the Unity stand-in. One class, so that no two scenes run at once.
    /// </summary>
    public class StateMachineTests {
        readonly Scene _scene = new Scene();
        readonly List<string> _log = new List<string>();

        static T Add<T>(params (string, object)[] fields) where T : MonoBehaviour, new() {
            return new GameObject(typeof(T).Name).AddComponent<T>(fields);
        }

        SNP_EventHandler Node(string name, params StateExitTrigger[] triggers) {
            SNP_EventHandler node = Add<SNP_EventHandler>(("_exitTriggers", new List<StateExitTrigger>(triggers)));
            node.onEnter += () => _log.Add("enter " + name);
            node.onExit += () => _log.Add("exit " + name);
            return node;
        }

        void Frames(int count) {
            for (int i = 0; i < count; i++) { _scene.RunFrame(0.25f); }
        }

        void Visit(SingleStateRunner runner, params StateNode[] nodes) {
            foreach (StateNode node in nodes) { runner.ChangeStateTo(node); Frames(1); }
        }

        [Fact]
        public void StarterEntersFirstNodeOnStartAndTimerMovesOnWhenUp() {
            SNP_EventHandler second = Node("second");
            SNP_EventHandler first = Node("first", Add<Exit_Timer>(("_timerLength", 1f), ("nextNode", second)));
            Add<SSMStarter_OnStart>(("targetNode", first), ("targetRunner", Add<SingleStateRunner>()));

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
            runner.ChangeStateTo(Node("c"));
            Assert.Equal(new[] { "enter a", "exit a" }, _log);
            Frames(2);
            Assert.Equal(new[] { "enter a", "exit a", "enter b" }, _log);
        }
    }
}
