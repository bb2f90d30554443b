// Stand-in for the engine's Transform: position, rotation as Euler angles, scale and the parent/child tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Place of a GameObject and its place in the hierarchy. Positions are not combined with the parent's.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;

        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Rotation in degrees, applied Z, then X, then Y.
        /// </summary>
        public Vector3 localEulerAngles;

        internal List<Transform> Children { get; } = new List<Transform>();

        /// <summary>
        /// The blue axis, from this transform's own angles (the parents' rotations are not applied).
        /// </summary>
        public Vector3 forward
        {
            get
            {
                float l_x = localEulerAngles.x * MathF.PI / 180f;
                float l_y = localEulerAngles.y * MathF.PI / 180f;
                return new Vector3(MathF.Sin(l_y) * MathF.Cos(l_x), -MathF.Sin(l_x), MathF.Cos(l_y) * MathF.Cos(l_x));
            }
        }

        public Transform parent
        {
            get => _parent;
        }

        public void SetParent(Transform p_parent)
        {
            _parent?.Children.Remove(this);
            _parent = p_parent;
            _parent?.Children.Add(this);
        }
    }
}
