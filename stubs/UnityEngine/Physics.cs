// Stand-in for the Unity engine: 2D circle colliders, bodies, overlap queries and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;

        /// <summary>
        /// The transform moves at once here, while Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 target) => transform.position = new Vector3(target.x, target.y, transform.position.z);
    }

    public static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        static IEnumerable<CircleCollider2D> Colliders() =>
            Object.FindObjectsOfType<CircleCollider2D>();

        static bool Overlap(CircleCollider2D a, Vector2 point, float radius) =>
            Vector2.Distance(a.transform.position, point) <= a.radius + radius;

        /// <summary>
        /// Only circle colliders are tested here, while Unity's query covers every 2D collider
        /// shape.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(c, point, radius)).ToArray();

        static bool UnderBody(Transform t) => t && (t.GetComponent<Rigidbody2D>() != null || UnderBody(t.parent));

        /// <summary>OnTriggerEnter2D to both objects when two colliders start to overlap, one a trigger, one under a body.</summary>
        internal static void Step()
        {
            var all = Colliders().ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var entered = new List<(CircleCollider2D a, CircleCollider2D b)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    CircleCollider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && (UnderBody(a.transform) || UnderBody(b.transform)) && Overlap(a, b.transform.position, b.radius)
                        && now.Add((a, b)) && !touching.Contains((a, b)))
                        entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Message(a, b);
                Message(b, a);
            }
        }

        static void Message(Collider2D to, Collider2D other)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (script && script.awoken)
                    Host.Send(script, "OnTriggerEnter2D", other);
        }
    }
}
