// Stand-in for DOTween (not DOTween): position shakes run in frame time by a hidden object that
// survives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal Vector3 origin;
        internal float duration, strength, elapsed;
        internal TweenCallback onComplete;
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent _component;

        public static bool IsTweening(object targetOrId)
        {
            // A target that is not a Transform throws an invalid cast here, whereas DOTween itself
            // matches any target or id and returns false when nothing matches.
            return tweens.Exists(t => t.target == (Transform)targetOrId);
        }

        internal static void Add(Tween tween)
        {
            if (_component == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        // Each frame a shake moves its target at random within a strength that fades to nothing,
        // then puts it back and calls OnComplete.
        void Update()
        {
            foreach (var t in DOTween.tweens.ToArray())
            {
                t.elapsed += Time.deltaTime;
                if (t.target == null)
                {
                    DOTween.tweens.Remove(t);
                }
                else if (t.elapsed < t.duration)
                {
                    float s = t.strength * (1 - t.elapsed / t.duration);
                    t.target.localPosition = t.origin + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
                }
                else
                {
                    t.target.localPosition = t.origin;
                    DOTween.tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Only duration and strength are taken here; DOTween's own shake also accepts vibrato,
        /// randomness, snapping and fade-out options.
        /// </summary>
        public static Tween DOShakePosition(this Transform target, float duration, float strength)
        {
            var tween = new Tween { target = target, origin = target.localPosition, duration = duration, strength = strength };
            DOTween.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
