// Stand-in for DOTween, the tween library. Tweens move, rotate, scale or shake their transform over
// their time in the engine's frame loop, call OnComplete at the end and stop when the target is gone.
// Every ease is played as linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        Vector3 from, to;
        float duration, elapsed, shake;
        bool speedBased, unscaled, started;
        int loops = 1;
        LoopType loopType;
        TweenCallback done;

        internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, float shake = 0)
        {
            this.target = target; this.get = get; this.set = set; this.to = to; this.duration = duration; this.shake = shake;
            running.Add(this);
        }

        public Tweener SetSpeedBased() { speedBased = true; return this; }
        public Tweener SetEase(Ease ease) => this;
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener OnComplete(TweenCallback action) { done = action; return this; }

        internal static void Tick(float delta)
        {
            foreach (var t in running.ToList()) t.Step(delta);
        }

        void Step(float delta)
        {
            if (target == null) { running.Remove(this); return; }
            if (!started)
            {
                started = true;
                from = get();
                if (speedBased) duration = (to - from).magnitude / duration;
            }
            elapsed += unscaled ? delta : delta * Time.timeScale;
            float k = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            if (shake > 0)
                set(k < 1 ? from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (shake * (1 - k)) : from);
            else
                set(from + (to - from) * k);
            if (k < 1) return;
            if (loops == -1 || --loops > 0)
            {
                elapsed = 0;
                if (loopType == LoopType.Yoyo) (from, to) = (to, from);
                return;
            }
            running.Remove(this);
            done?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.position, v => t.position = v, endValue, duration);

        /// <summary>
        /// The rotate mode is ignored and each Euler angle is interpolated directly. DOTween's
        /// RotateMode.Fast instead takes the shortest way.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(Vector3.one * endValue, duration);

        /// <summary>
        /// Vibrato, randomness and snapping are ignored here: each frame draws a new random offset
        /// whose size shrinks linearly from the strength.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping) =>
            new Tweener(t, () => t.position, v => t.position = v, t.position, duration, strength);
    }
}

namespace DG.Tweening.Core { }
namespace DG.Tweening.Plugins.Options { }
