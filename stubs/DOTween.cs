// Stand-in for DOTween (DG.Tweening): sequences and the Transform shortcuts the scripts call.
// Tweens change their values over their duration, frame by frame, driven by a hidden updater
// object; punches and shakes end where they started. A tween whose target is destroyed is killed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween also has a Yoyo loop type, which this stub does not offer.
    /// </summary>
    public enum LoopType { Restart, Incremental }
    /// <summary>Fast takes the shortest way to the end angle, so 360 is no turn; FastBeyond360 turns the whole way.</summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal bool begun;
        internal abstract bool TargetAlive { get; }
        internal abstract void Begin();
        internal abstract void Apply(float elapsedTime);

        /// <summary>Advances the tween; false once it has completed.</summary>
        internal bool Advance(float dt)
        {
            if (!begun) { begun = true; Begin(); }
            elapsed += dt;
            Apply(Math.Min(elapsed, duration));
            while (elapsed >= duration)
            {
                completedLoops++;
                if (duration <= 0 || (loops >= 0 && completedLoops >= loops)) return false;
                elapsed -= duration;
                Restart();
                Apply(elapsed);
            }
            return true;
        }
        internal virtual void Restart() { if (loopType == LoopType.Incremental) Increment(); }
        /// <summary>An incremental loop: the next loop starts where this one ended, with the same change.</summary>
        internal abstract void Increment();
    }

    public sealed class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, float, Vector3> at;
        Vector3 start, shift;

        internal Tweener(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at)
        {
            this.target = target; this.duration = duration; this.get = get; this.set = set; this.at = at;
            DOTween.Play(this);
        }
        internal override bool TargetAlive { get { return target; } }
        internal override void Begin() { start = get(); }
        internal override void Apply(float elapsedTime)
        {
            // The value moves linearly with time here (k = elapsed / duration), while DOTween
            // eases tweens by default with OutQuad. Start and end values match, but the values in
            // between differ: halfway through a move from 0 to 10, this stub gives 5, where
            // OutQuad gives 7.5 (1 - 0.5 * 0.5 = 0.75 of the way).
            if (target) set(at(start, duration <= 0 ? 1 : elapsedTime / duration) + shift);
        }
        internal override void Increment() { shift += at(start, 1) - start; }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tuple<float, Tween, Action>> items = new List<Tuple<float, Tween, Action>>();
        readonly HashSet<object> fired = new HashSet<object>();

        internal Sequence() { DOTween.Play(this); }
        internal override bool TargetAlive { get { return items.All(i => i.Item2 == null || i.Item2.TargetAlive); } }

        /// <summary>A null tween is skipped.</summary>
        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            DOTween.Remove(t);
            items.Add(Tuple.Create(duration, t, (Action)null));
            duration += t.duration;
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(Tuple.Create(duration, (Tween)null, new Action(callback)));
            return this;
        }

        internal override void Begin() { }
        internal override void Restart() { fired.Clear(); base.Restart(); }
        internal override void Increment() { foreach (var i in items) i.Item2?.Increment(); }
        internal override void Apply(float elapsedTime)
        {
            foreach (var item in items)
            {
                if (item.Item1 > elapsedTime) continue;
                if (item.Item3 != null)
                {
                    if (fired.Add(item)) item.Item3();
                    continue;
                }
                Tween t = item.Item2;
                if (!t.begun) { t.begun = true; t.Begin(); }
                if (fired.Contains(item)) continue;
                t.Apply(Math.Min(elapsedTime - item.Item1, t.duration));
                if (elapsedTime - item.Item1 >= t.duration) fired.Add(item);
            }
        }
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static GameObject updater;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Play(Tween t)
        {
            if (!updater)
            {
                running.Clear();
                updater = new GameObject("[DOTween]");
                updater.AddComponent<DOTweenUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            running.Add(t);
        }
        internal static void Remove(Tween t) { running.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (Tween t in running.ToList())
                if (!t.TargetAlive || !t.Advance(dt)) running.Remove(t);
        }
    }

    /// <summary>The hidden object whose Update drives the tweens.</summary>
    public class DOTweenUpdater : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Scale(Transform t, float d, Func<Vector3, Vector3> end)
        {
            return new Tweener(t, d, () => t.localScale, v => t.localScale = v, (s, k) => Vector3.LerpUnclamped(s, end(s), k));
        }
        static Tweener LocalMove(Transform t, float d, Func<Vector3, Vector3> end)
        {
            return new Tweener(t, d, () => t.localPosition, v => t.localPosition = v, (s, k) => Vector3.LerpUnclamped(s, end(s), k));
        }
        static Tweener Move(Transform t, float d, Func<Vector3, Vector3> end)
        {
            return new Tweener(t, d, () => t.position, v => t.position = v, (s, k) => Vector3.LerpUnclamped(s, end(s), k));
        }
        // An oscillation that fades out and ends back at the start value.
        static Vector3 Wave(Vector3 start, Vector3 amount, float k, int vibrato)
        {
            float fade = 1 - k;
            return new Vector3(
                start.x + amount.x * fade * Mathf.Sin(vibrato * Mathf.PI * k),
                start.y + amount.y * fade * Mathf.Sin(vibrato * Mathf.PI * k + 1),
                start.z + amount.z * fade * Mathf.Sin(vibrato * Mathf.PI * k + 2));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration) { return Scale(t, duration, s => new Vector3(endValue, endValue, endValue)); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return Scale(t, duration, s => endValue); }
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) { return Scale(t, duration, s => new Vector3(endValue, s.y, s.z)); }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) { return Scale(t, duration, s => new Vector3(s.x, endValue, s.z)); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) { return LocalMove(t, duration, s => endValue); }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) { return LocalMove(t, duration, s => new Vector3(endValue, s.y, s.z)); }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) { return LocalMove(t, duration, s => new Vector3(s.x, endValue, s.z)); }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) { return Move(t, duration, s => new Vector3(endValue, s.y, s.z)); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) { return Move(t, duration, s => new Vector3(s.x, endValue, s.z)); }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Func<float, float, float> end = (s, e) => mode == RotateMode.Fast ? s + (((e - s) % 360 + 540) % 360 - 180) : e;
            return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v,
                (s, k) => Vector3.LerpUnclamped(s, new Vector3(end(s.x, endValue.x), end(s.y, endValue.y), end(s.z, endValue.z)), k));
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // The elasticity argument is ignored here. In DOTween it sets how far a punch swings
            // back past its start value.
            return new Tweener(t, duration, () => t.localScale, v => t.localScale = v, (s, k) => Wave(s, punch, k, vibrato));
        }
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return new Tweener(t, duration, () => t.localPosition, v => t.localPosition = v, (s, k) => Wave(s, punch, k, vibrato));
        }
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, (s, k) => Wave(s, punch, k, vibrato));
        }
        /// <summary>
        /// The randomness argument is ignored, so this shake is the same fixed sine wave every
        /// time, while a DOTween shake moves in random directions.
        /// </summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            return new Tweener(t, duration, () => t.localScale, v => t.localScale = v, (s, k) => Wave(s, new Vector3(strength, strength, strength), k, vibrato * 2));
        }
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
        {
            return new Tweener(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, (s, k) => Wave(s, new Vector3(0, 0, strength), k, vibrato * 2));
        }
    }
}
