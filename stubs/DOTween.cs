// Stand-in for DOTween (DG.Tweening): DORotate and DOPath tweens that advance in the player loop
// with scaled time, linear ease, loops (restart and yoyo), ids to pause, play and kill them by, and
// the waypoint callback of a path. A path starts at the transform's position when the tween
// starts, which is waypoint 0; the given points are waypoints 1 and on, and the callback gets each
// index as it is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum PathType { Linear }
    public enum PathMode { Full3D }

    public delegate void TweenCallback<in T>(T value);

    public class Tween
    {
        internal object id;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback<int> onWaypointChange;
        internal bool playing = true;
        readonly float duration;
        readonly Action startup;
        readonly Action<float> apply;
        readonly Action loopStart;
        float elapsed;
        int completedLoops;
        bool started;

        internal Tween(float duration, Action startup, Action<float> apply, Action loopStart)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            this.loopStart = loopStart;
        }

        /// <summary>Returns false once the tween has finished.</summary>
        internal bool Advance(float seconds)
        {
            if (!started)
            {
                started = true;
                startup();
                loopStart?.Invoke();
            }
            elapsed += seconds;
            while (elapsed >= duration)
            {
                apply(Forward ? 1 : 0);
                completedLoops++;
                if (loops != -1 && completedLoops >= loops)
                    return false;
                elapsed -= duration;
                loopStart?.Invoke();
            }
            apply(Forward ? elapsed / duration : 1 - elapsed / duration);
            return true;
        }

        bool Forward => loopType == LoopType.Restart || completedLoops % 2 == 0;
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(float duration, Action startup, Action<float> apply, Action loopStart = null)
            : base(duration, startup, apply, loopStart) { }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static void Pause(object id) => WithId(id).ForEach(t => t.playing = false);
        public static void Play(object id) => WithId(id).ForEach(t => t.playing = true);
        public static void Kill(object id) => tweens.RemoveAll(t => Equals(t.id, id));

        static List<Tween> WithId(object id) => tweens.Where(t => Equals(t.id, id)).ToList();

        internal static void Update(float seconds)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.playing && tweens.Contains(t) && !t.Advance(seconds))
                    tweens.Remove(t);
            }
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        /// <summary>Turns the transform about z to the end angle, the shorter way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            float from = 0, by = 0;
            return DOTween.Add(new Tweener(duration,
                () =>
                {
                    from = target.eulerAngles.z;
                    by = ((endValue.z - from) % 360 + 540) % 360 - 180;
                },
                fraction => target.rotation = Quaternion.Euler(0, 0, from + by * fraction)));
        }

        /// <summary>Moves along straight segments at constant speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var points = new List<Vector3>();
            var reachedAt = new List<float>();
            int reached = -1;
            Tweener tweener = null;
            tweener = DOTween.Add(new Tweener(duration,
                () =>
                {
                    points.Add(target.position);
                    points.AddRange(path);
                    float length = 0;
                    reachedAt.Add(0);
                    for (int i = 1; i < points.Count; i++)
                        reachedAt.Add(length += (points[i] - points[i - 1]).magnitude);
                },
                fraction =>
                {
                    float distance = fraction * reachedAt[reachedAt.Count - 1];
                    int segment = Math.Max(1, reachedAt.FindIndex(d => d >= distance));
                    float span = reachedAt[segment] - reachedAt[segment - 1];
                    float along = span == 0 ? 1 : (distance - reachedAt[segment - 1]) / span;
                    Vector3 from = points[segment - 1];
                    target.position = from + (points[segment] - from) * along;
                    while (reached + 1 < reachedAt.Count && reachedAt[reached + 1] <= distance)
                        tweener.onWaypointChange?.Invoke(++reached);
                },
                () => reached = -1));
            return tweener;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops) where T : Tween => SetLoops(tween, loops, LoopType.Restart);

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }

        public static T OnWaypointChange<T>(this T tween, TweenCallback<int> action) where T : Tween
        {
            tween.onWaypointChange = action;
            return tween;
        }
    }
}
