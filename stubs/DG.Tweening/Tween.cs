// Stand-in for DOTween's Tween: a running animation with a completion callback.
namespace DG.Tweening
{
    /// <summary>
    /// Callback of a tween.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// A running animation.
    /// </summary>
    public class Tween
    {
        /// <summary>
        /// Runs once when the tween has finished.
        /// </summary>
        public TweenCallback onComplete;
    }
}
