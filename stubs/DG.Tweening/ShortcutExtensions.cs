// Stand-in for DOTween's transform shortcuts: DOLocalRotate.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tween shortcuts on transforms.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Rotates the local Euler angles to p_endValue over p_duration seconds of frames, starting next frame
        /// (0 seconds: done on the next frame).
        /// </summary>
        public static Tweener DOLocalRotate(this Transform p_target, Vector3 p_endValue, float p_duration)
        {
            var l_tweener = new Tweener(p_target, p_endValue, p_duration);
            TweenRunner.Add(l_tweener);
            return l_tweener;
        }
    }
}
