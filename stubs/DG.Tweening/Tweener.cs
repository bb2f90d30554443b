// Stand-in for DOTween's Tweener: rotates a transform's local Euler angles over time.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tween of a transform's local Euler angles towards an end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Transform _target;
        private readonly Vector3 _start;
        private readonly Vector3 _end;
        private readonly float _duration;
        private readonly int _startFrame;
        private float _elapsed;

        internal Tweener(Transform p_target, Vector3 p_end, float p_duration)
        {
            _target = p_target;
            _start = p_target.localEulerAngles;
            _end = p_end;
            _duration = p_duration;
            _startFrame = EngineLoop.Frame;
        }

        /// <summary>
        /// Advances by one frame (not the frame it was made in); true when it has just finished.
        /// </summary>
        internal bool Step(float p_deltaTime)
        {
            if (EngineLoop.Frame <= _startFrame)
            {
                return false;
            }
            _elapsed += p_deltaTime;
            if (_elapsed >= _duration)
            {
                _target.localEulerAngles = _end;
                return true;
            }
            _target.localEulerAngles = _start + (_end - _start) * (_elapsed / _duration);
            return false;
        }
    }
}
