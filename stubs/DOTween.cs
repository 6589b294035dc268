// Stand-in for the DOTween library (DG.Tweening): the Transform tweens the game starts, each moved
// by the frame loop from where it began to its end value over its duration, evenly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        Transform target;
        float start, duration;
        Action<float> apply;

        internal static Tween To(Transform target, float duration, Action<float> apply)
        {
            var tween = new Tween { target = target, start = Time.time, duration = duration, apply = apply };
            all.Add(tween);
            return tween;
        }

        internal static void StepAll()
        {
            foreach (var tween in all.ToArray())
            {
                // Progress is linear in time here. The real DOTween eases tweens by default
                // (Ease.OutQuad), so a real tween moves fast at first and slows toward its end.
                float done = Mathf.Clamp((Time.time - tween.start) / tween.duration, 0, 1);
                if (tween.target) tween.apply(done);
                if (done >= 1 || !tween.target) all.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return Tween.To(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return Tween.To(target, duration, t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z));
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.rotation.eulerAngles;
            return Tween.To(target, duration, t => target.rotation = Quaternion.Euler(Vector3.Lerp(from, endValue, t)));
        }

        /// <summary>Jumps about the start position within strength each frame, and ends back on it.</summary>
        public static Tween DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            var from = target.localPosition;
            return Tween.To(target, duration, t =>
            {
                float fade = t >= 1 ? 0 : fadeOut ? 1 - t : 1;
                target.localPosition = from + new Vector3(Jitter(strength.x), Jitter(strength.y), Jitter(strength.z)) * fade;
            });
        }

        static float Jitter(float strength) => strength * (UnityEngine.Random.value * 2 - 1);
    }
}
