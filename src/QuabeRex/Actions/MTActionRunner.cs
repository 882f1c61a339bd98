using System.Collections.Generic;
using UnityEngine;

namespace QuabeRex.Actions
{
    /// <summary>
    /// Moves the actions of its object on in Update, so an action has reached its goal before
    /// anything Invoked for the same moment runs.
    /// </summary>
    internal class MTActionRunner : MonoBehaviour
    {
        private class Running
        {
            public MTAction action;
            public float startTime;
        }

        private readonly List<Running> _running = new List<Running>();

        /// <summary>
        /// Starts the action in place of the ones still running on this object.
        /// </summary>
        public void Run(MTAction action)
        {
            _running.Clear();
            action.Begin(transform);
            _running.Add(new Running { action = action, startTime = Time.time });
        }

        void Update()
        {
            foreach (Running running in _running.ToArray())
            {
                float elapsed = Time.time - running.startTime;
                // Frame times are sums of floats, so the end counts as reached within a hair of it.
                if (elapsed >= running.action.Duration - 1e-5f)
                {
                    running.action.Apply(transform, 1f);
                    _running.Remove(running);
                }
                else
                {
                    running.action.Apply(transform, elapsed / running.action.Duration);
                }
            }
        }
    }
}
