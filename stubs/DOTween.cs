// Small working replacement of DOTween (namespace DG.Tweening) with the calls the scripts make:
// tweens that move, rotate, scale, fade and recolour their target over their duration as the
// engine's frames pass (scaled time), starting from the value at the tween's start; zero duration
// applies at once. SetRelative, SetLoops (Restart, Yoyo, -1 for endless), Sequence (Append, Join,
// Insert, Duration), DOTween.To and Init, and DOKill, DOPause and DOPlay on a target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Incremental is accepted, but Goto plays it as Restart, with each loop starting again from
    /// the start value; in DOTween each Incremental loop adds the change once more.
    /// </summary>
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal bool relative, started, paused, killed, inSequence;

        /// <summary>Reads the start value (once); called when the tween first runs.</summary>
        internal abstract void Begin();
        /// <summary>Applies the tween at a share of its duration, 0 to 1.</summary>
        internal abstract void Apply(float t);

        internal float Length => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Places the tween at a time since its start, looping as it is set.</summary>
        internal void Goto(float time)
        {
            if (!started) { started = true; Begin(); }
            if (duration <= 0) { Apply(1); return; }
            int loop = (int)Math.Floor(time / duration);
            float t = (time - loop * duration) / duration;
            if (loops >= 0 && loop >= loops) { loop = loops - 1; t = 1; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Apply(t);
        }

        internal bool Tick(float dt)
        {
            if (killed) return false;
            if (paused) return true;
            elapsed += dt;
            Goto(Math.Min(elapsed, Length));
            return elapsed < Length;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<object> getter;
        readonly Action<object> setter;
        readonly Func<object, object, float, object> lerp;
        readonly Func<object, object, object> add;
        readonly object endRaw;
        object from, to;

        internal Tweener(object target, Func<object> getter, Action<object> setter, object end, float duration,
            Func<object, object, float, object> lerp, Func<object, object, object> add)
        {
            this.target = target; this.getter = getter; this.setter = setter; endRaw = end;
            this.duration = duration; this.lerp = lerp; this.add = add;
        }
        internal override void Begin()
        {
            from = getter();
            to = relative ? add(from, endRaw) : endRaw;
        }
        internal override void Apply(float t)
        {
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            setter(lerp(from, to, t));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> parts = new List<(float, Tween)>();
        float lastStart;

        public Sequence Append(Tween t) { Take(t); lastStart = duration; parts.Add((duration, t)); duration += t.Length; return this; }
        public Sequence Join(Tween t) { Take(t); parts.Add((lastStart, t)); duration = Math.Max(duration, lastStart + t.Length); return this; }
        public Sequence Insert(float atPosition, Tween t) { Take(t); parts.Add((atPosition, t)); duration = Math.Max(duration, atPosition + t.Length); return this; }
        public float Duration(bool includeLoops = true) => includeLoops ? Length : duration;

        static void Take(Tween t) { t.inSequence = true; DOTween.active.Remove(t); }

        internal override void Begin() { }
        internal override void Apply(float t)
        {
            float time = t * duration;
            // Forward in order of start, backward in reverse, so later parts build on earlier ones.
            var order = parts.OrderBy(p => p.at).ToList();
            foreach (var (at, tween) in order)
                if (time >= at) tween.Goto(Math.Min(time - at, tween.Length));
                else if (tween.started) tween.Goto(0);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        /// <summary>
        /// Does nothing with its arguments; DOTween's Init sets up its manager and applies the
        /// recycling, safe-mode and log settings given.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }
        public static Sequence Sequence() { var s = new Sequence(); active.Add(s); return s; }

        /// <summary>
        /// The tween's target is setter.Target, so DOKill on a component reaches it only when that
        /// is the component. DOTween leaves a DOTween.To tween without a target unless SetTarget is
        /// called.
        /// </summary>
        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new Tweener(setter.Target, () => getter(), v => setter((Vector3)v), endValue, duration, LerpV3, AddV3));

        internal static Tweener Add(Tweener t)
        {
            active.Add(t);
            if (t.duration <= 0) t.Goto(0);
            return t;
        }

        internal static object LerpV3(object a, object b, float t) => Vector3.LerpUnclamped((Vector3)a, (Vector3)b, t);
        internal static object AddV3(object a, object b) => (Vector3)a + (Vector3)b;
        internal static object LerpF(object a, object b, float t) => (float)a + ((float)b - (float)a) * t;
        internal static object AddF(object a, object b) => (float)a + (float)b;
        internal static object LerpC(object a, object b, float t) => Color.Lerp((Color)a, (Color)b, t);

        /// <summary>Advances every tween by the frame's scaled time; the engine calls it once a frame.</summary>
        internal static void Tick()
        {
            foreach (var t in active.ToList())
                if (!t.Tick(Time.deltaTime)) active.Remove(t);
        }
        internal static void KillAll() => active.Clear();

        internal static int Each(object target, Action<Tween> act)
        {
            int n = 0;
            foreach (var t in active.Where(t => ReferenceEquals(t.target, target)).ToList()) { act(t); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t.relative = isRelative; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vec(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d) =>
            DOTween.Add(new Tweener(t, () => get(), v => set((Vector3)v), end, d, DOTween.LerpV3, DOTween.AddV3));
        static Tweener Axis(Transform t, Func<Vector3> get, Action<Vector3> set, int axis, float end, float d) =>
            DOTween.Add(new Tweener(t, () => get()[axis], v => { var p = get(); p[axis] = (float)v; set(p); }, end, d, DOTween.LerpF, DOTween.AddF));

        public static Tweener DOMove(this Transform t, Vector3 end, float d) => Vec(t, () => t.position, v => t.position = v, end, d);
        public static Tweener DOMoveX(this Transform t, float end, float d) => Axis(t, () => t.position, v => t.position = v, 0, end, d);
        public static Tweener DOMoveY(this Transform t, float end, float d) => Axis(t, () => t.position, v => t.position = v, 1, end, d);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d) => Vec(t, () => t.localPosition, v => t.localPosition = v, end, d);
        public static Tweener DOLocalMoveX(this Transform t, float end, float d) => Axis(t, () => t.localPosition, v => t.localPosition = v, 0, end, d);
        public static Tweener DOLocalMoveY(this Transform t, float end, float d) => Axis(t, () => t.localPosition, v => t.localPosition = v, 1, end, d);
        public static Tweener DOLocalMoveZ(this Transform t, float end, float d) => Axis(t, () => t.localPosition, v => t.localPosition = v, 2, end, d);
        public static Tweener DORotate(this Transform t, Vector3 end, float d) => Vec(t, () => t.eulerAngles, v => t.eulerAngles = v, end, d);
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d) => Vec(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, d);
        public static Tweener DOScale(this Transform t, Vector3 end, float d) => Vec(t, () => t.localScale, v => t.localScale = v, end, d);
        public static Tweener DOScale(this Transform t, float end, float d) => DOScale(t, Vector3.one * end, d);
        public static Tweener DOScaleY(this Transform t, float end, float d) => Axis(t, () => t.localScale, v => t.localScale = v, 1, end, d);

        static Tweener Colour(object target, Func<Color> get, Action<Color> set, Color end, float d) =>
            DOTween.Add(new Tweener(target, () => get(), v => set((Color)v), end, d, DOTween.LerpC, null));
        static Tweener Alpha(object target, Func<Color> get, Action<Color> set, float end, float d) =>
            DOTween.Add(new Tweener(target, () => get().a, v => { var c = get(); c.a = (float)v; set(c); }, end, d, DOTween.LerpF, DOTween.AddF));

        public static Tweener DOColor(this Graphic g, Color end, float d) => Colour(g, () => g.color, c => g.color = c, end, d);
        public static Tweener DOFade(this Graphic g, float end, float d) => Alpha(g, () => g.color, c => g.color = c, end, d);
        public static Tweener DOFade(this SpriteRenderer r, float end, float d) => Alpha(r, () => r.color, c => r.color = c, end, d);

        public static int DOKill(this Component target, bool complete = false) => Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => Kill(target, complete);
        static int Kill(object target, bool complete) => DOTween.Each(target, t =>
        {
            if (complete) t.Goto(t.Length);
            t.killed = true;
            DOTween.active.Remove(t);
        });
        public static int DOPause(this Component target) => DOTween.Each(target, t => t.paused = true);
        public static int DOPlay(this Component target) => DOTween.Each(target, t => t.paused = false);
    }
}
