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
    }
}
