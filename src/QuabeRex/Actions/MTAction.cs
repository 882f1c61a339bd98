using UnityEngine;

namespace QuabeRex.Actions
{
    /// <summary>
    /// A change of a transform played over a duration (see MTActionExtensions.RunAction).
    /// </summary>
    public abstract class MTAction
    {
        protected MTAction(float duration)
        {
            Duration = duration;
        }

        public float Duration { get; private set; }

        /// <summary>
        /// Called when the action starts on the transform.
        /// </summary>
        internal abstract void Begin(Transform target);

        /// <summary>
        /// Puts the transform where the action is at that point, 0 at the start and 1 at the end.
        /// </summary>
        internal abstract void Apply(Transform target, float progress);
    }
}
