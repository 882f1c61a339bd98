using UnityEngine;

namespace QuabeRex.Actions
{
    /// <summary>
    /// Moves the world position in a straight line to a point.
    /// </summary>
    public class MTMoveTo : MTAction
    {
        private readonly Vector3 _position;
        private Vector3 _start;

        public MTMoveTo(float duration, Vector3 position) : base(duration)
        {
            _position = position;
        }

        internal override void Begin(Transform target)
        {
            _start = target.position;
        }

        internal override void Apply(Transform target, float progress)
        {
            target.position = progress >= 1f ? _position : _start + (_position - _start) * progress;
        }
    }
}
