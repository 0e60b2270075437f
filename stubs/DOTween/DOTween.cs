// Stand-in for DOTween (DG.Tweening; not the real DOTween library): only Transform.DOMove, which
// moves the transform over the duration on the frame loop (OutQuad ease, DOTween's default).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A running tween; the game only starts tweens and never keeps or controls them.</summary>
    public class Tweener
    {
        internal readonly Transform target;
        private readonly Vector3 endValue;
        private readonly float duration;
        private Vector3 startValue;
        private float elapsed;
        private bool started;

        internal Tweener(Transform target, Vector3 endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
        }

        /// <summary>Advances by dt seconds; returns false once complete (or the target is gone).</summary>
        internal bool Step(float dt)
        {
            if (target == null) return false;
            if (!started)
            {
                // Like DOTween, the start value is taken when the tween starts playing.
                startValue = target.position;
                started = true;
            }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            float eased = t * (2f - t); // OutQuad
            target.position = startValue + (endValue - startValue) * eased;
            return t < 1f;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Tweener tween = new Tweener(target, endValue, duration);
            TweenRunner.Add(tween);
            return tween;
        }
    }

    /// <summary>Hidden object that steps the running tweens each frame, in creation order.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            for (int i = 0; i < tweens.Count; i++)
            {
                if (!tweens[i].Step(dt))
                {
                    tweens.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // Placeholder so `using DG.Tweening.Plugins.Options;` resolves; nothing from it is used.
    internal static class PlaceholderOptions { }
}
