// Stand-in for DOTween: only the members that the scripts call. A tween moves its value from where it is
// to the end value over its duration as the start steps time (DOTween.Update), then runs its OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { InCubic, Flash }

    public class Tween
    {
        private readonly float duration;
        private readonly Action<float> apply;
        private float elapsed;
        private Ease? ease;
        private Action onComplete;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            DOTween.active.Add(this);
        }

        public Tween SetEase(Ease value)
        {
            ease = value;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal void Step(float time)
        {
            elapsed = Math.Min(elapsed + time, duration);
            float t = elapsed / duration;
            // Only InCubic is applied: Flash and an unset ease both run linearly here, whereas
            // DOTween eases with OutQuad when none is set.
            apply(ease == Ease.InCubic ? t * t * t : t);
            if (elapsed < duration) return;
            DOTween.active.Remove(this);
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new();

        public static void Update(float deltaTime)
        {
            foreach (var tween in active.ToArray())
            {
                if (active.Contains(tween)) tween.Step(deltaTime);
            }
        }
    }

    public static class TweenExtensions
    {
        // An extension method, so that a tween field still null can be killed.
        public static void Kill(this Tween tween) => DOTween.active.Remove(tween);

        private static Tween To(float from, float to, float duration, Action<float> set) =>
            new(duration, t => set(from + (to - from) * t));

        public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
            To(target.position.y, endValue, duration, value => target.position.y = value);

        public static Tween DOLocalMoveZ(this Transform target, float endValue, float duration) =>
            To(target.localPosition.z, endValue, duration, value =>
            {
                var position = target.localPosition;
                position.z = value;
                target.localPosition = position;
            });

        public static Tween DOIntensity(this Light target, float endValue, float duration) =>
            To(target.intensity, endValue, duration, value => target.intensity = value);

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localEulerAngles;
            // Each angle moves straight from start to end, without the shortest-path turn that
            // DOTween's default rotate mode takes.
            return new Tween(duration, t => target.localEulerAngles = from + new Vector3(
                (endValue.x - from.x) * t, (endValue.y - from.y) * t, (endValue.z - from.z) * t));
        }
    }
}
