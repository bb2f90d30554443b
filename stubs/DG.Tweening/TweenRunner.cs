// Stand-in for DOTween's hidden updater: a MonoBehaviour on a hidden GameObject that ticks the tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Ticks the running tweens from its Update.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private readonly List<Tweener> _tweens = new List<Tweener>();

        public static void Add(Tweener p_tweener)
        {
            if (_instance == null || _instance.IsDestroyed || _instance.gameObject.IsDestroyed)
            {
                _instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            _instance._tweens.Add(p_tweener);
        }

        private void Update()
        {
            foreach (Tweener l_tweener in _tweens.ToArray())
            {
                if (l_tweener.Step(Time.deltaTime))
                {
                    _tweens.Remove(l_tweener);
                    l_tweener.onComplete?.Invoke();
                }
            }
        }
    }
}
