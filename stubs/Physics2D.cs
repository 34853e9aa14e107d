// Stand-in for Unity's 2D physics, as far as the game uses it: circle colliders, OnTriggerEnter2D
// when two enabled colliders on active objects start to overlap, and OverlapCircleAll with a
// layer mask.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
            }
        }
    }

    public static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>Transforms are always in step with physics here, so this is only kept.</summary>
        public static bool autoSyncTransforms { get; set; }

        static List<CircleCollider2D> Live() =>
            EngineHost.components.OfType<CircleCollider2D>().Where(c => c.isActiveAndEnabled).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector2.Distance(point, c.transform.position) < radius + c.worldRadius).ToArray<Collider2D>();

        internal static void Simulate()
        {
            List<CircleCollider2D> live = Live();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var entered = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    var pair = (live[i], live[j]);
                    if (Vector2.Distance(live[i].transform.position, live[j].transform.position) >= live[i].worldRadius + live[j].worldRadius)
                        continue;
                    now.Add(pair);
                    if (!touching.Contains(pair))
                        entered.Add(pair);
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Notify(a, b);
                Notify(b, a);
            }
        }

        static void Notify(CircleCollider2D self, CircleCollider2D other)
        {
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                EngineHost.Send(b, "OnTriggerEnter2D", other);
        }

        internal static void Clear() => touching.Clear();
    }
}
