/*
 * Cubic Bezier settings: two control points and the end position, with no start point stored.
 */
using UnityEngine;

namespace QuabeRex.Actions
{
    public struct MTBezierConfig
    {
        public Vector3 ControlPoint1;
        public Vector3 ControlPoint2;
        public Vector3 EndPosition;
    }
}
