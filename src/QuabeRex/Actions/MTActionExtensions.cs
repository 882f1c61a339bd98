using UnityEngine;

namespace QuabeRex.Actions
{
    public static class MTActionExtensions
    {
        /// <summary>
        /// Plays the action on the target's transform over its duration, ending exactly at its goal.
        /// </summary>
        public static void RunAction(this MonoBehaviour target, MTAction action)
        {
            MTActionRunner runner = target.GetComponent<MTActionRunner>();
            if (runner == null)
            {
                runner = target.gameObject.AddComponent<MTActionRunner>();
            }
            runner.Run(action);
        }
    }
}
