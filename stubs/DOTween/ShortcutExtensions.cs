// Stand-in for DOTween's shortcut methods (DOLocalMove, DORotate, DOFade, DOKill) and DOVirtual.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, t =>
            {
                Vector3 from = target.localPosition, to = t.isRelative ? from + endValue : endValue;
                return p => target.localPosition = from + (to - from) * p;
            });
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(target, duration, t =>
            {
                Vector3 from = target.rotation.eulerAngles, to = t.isRelative ? from + endValue : endValue;
                // Fast: 各軸とも近い向きへ回る (360度回しても動かない)。FastBeyond360: 指定の角度だけ回る
                Vector3 change = mode == RotateMode.FastBeyond360 ? to - from : new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
                return p => target.rotation = Quaternion.Euler(from + change * p);
            });
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var tween = DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration);
            tween.target = target;
            return tween;
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        private static float Shortest(float from, float to)
        {
            return ((to - from) % 360f + 540f) % 360f - 180f;
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This stub takes no ignoreTimeScale argument, unlike DOTween's DelayedCall, which has one
        /// that defaults to true.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(null, delay, t => p => { }).OnComplete(callback);
        }
    }
}
