using UnityEngine;

namespace QuabeRex.Actions
{
    /// <summary>
    /// Moves the local position by an offset from where the action starts.
    /// </summary>
    public class MTMoveBy : MTAction
    {
        private readonly Vector3 _delta;
        private Vector3 _start;

        public MTMoveBy(float duration, Vector3 delta) : base(duration)
        {
            _delta = delta;
        }

        internal override void Begin(Transform target)
        {
            _start = target.localPosition;
        }

        internal override void Apply(Transform target, float progress)
        {
            target.localPosition = _start + _delta * progress;
        }
    }
}
