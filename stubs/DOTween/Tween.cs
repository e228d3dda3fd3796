// Stand-in for the DOTween tweening library (DG.Tweening): tweens advanced frame by frame on the engine's clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only four eases exist in this stub; DOTween's Ease has many more, such as InOutSine and
    /// OutBack.
    /// </summary>
    public enum Ease { Linear, OutQuad, InQuint, OutQuint }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    /// <summary>
    /// 1つのトゥイーン。最初の更新で開始値を読み、毎フレーム進める
    /// </summary>
    public class Tween
    {
        internal object target;
        internal GameObject link;
        internal float duration, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, started, alive = true;
        internal TweenCallback onStart, onComplete;
        // 開始時に呼ばれ、進み具合(0..1, イージング済み)を値に当てはめる処理を返す
        internal Func<Tween, Action<float>> startup;
        private Action<float> apply;

        internal bool Infinite => loops < 0;

        /// <summary>
        /// 1フレーム進める。終わったらtrue
        /// </summary>
        internal bool Step(float deltaTime)
        {
            if (!started)
            {
                started = true;
                apply = startup(this);
                onStart?.Invoke();
                if (!alive) return false;
            }
            elapsed += deltaTime;
            while (elapsed >= duration - 1e-4f)
            {
                if (!Infinite && completedLoops + 1 >= loops)
                {
                    apply(Position(loops - 1, 1));
                    return true;
                }
                if (duration <= 0) break;
                completedLoops++;
                elapsed -= duration;
            }
            apply(Position(completedLoops, duration <= 0 ? 1 : elapsed / duration));
            return false;
        }

        private float Position(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            return Evaluate(ease, t);
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                default: return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        /// <summary>
        /// This stub's SetLink takes no LinkBehaviour, unlike DOTween's, whose parameter defaults
        /// to KillOnDestroy; here a destroyed link always kills the tween in Update.
        /// </summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween { t.link = gameObject; return t; }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenUpdater updater;
        private static bool registered;

        /// <summary>
        /// This stub returns a plain Tween, where DOTween's ToAlpha returns a typed
        /// TweenerCore&lt;Color, Color, ColorOptions&gt;.
        /// </summary>
        public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Add(null, duration, t =>
            {
                float from = getter().a, to = t.isRelative ? from + endValue : endValue;
                return p => { var c = getter(); c.a = from + (to - from) * p; setter(c); };
            });
        }

        internal static Tween Add(object target, float duration, Func<Tween, Action<float>> startup)
        {
            if (!registered)
            {
                registered = true;
                EngineHost.AddBusyCheck(() => updater && tweens.Exists(t => !t.Infinite));
            }
            if (!updater)
            {
                // 更新役が無い(初回、またはエンジンのリセットで消えた): 古いトゥイーンは捨てて作り直す
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<TweenUpdater>();
            }
            var tween = new Tween { target = target, duration = duration, startup = startup };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// This stub's Kill is internal and has no complete flag, unlike DOTween's public
        /// Kill(targetOrId, complete = false).
        /// </summary>
        internal static int Kill(object target)
        {
            int count = 0;
            foreach (var t in tweens)
            {
                if (t.alive && t.target == target) { t.alive = false; count++; }
            }
            tweens.RemoveAll(t => !t.alive);
            return count;
        }

        internal static void Update(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.alive) continue;
                if ((t.target is UnityEngine.Object o && !o) || (t.link is not null && !t.link)) { t.alive = false; continue; }
                if (t.Step(deltaTime))
                {
                    t.alive = false;
                    t.onComplete?.Invoke();
                }
            }
            tweens.RemoveAll(t => !t.alive);
        }
    }

    /// <summary>
    /// シーンをまたいで残る隠れた更新役
    /// </summary>
    internal class TweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
