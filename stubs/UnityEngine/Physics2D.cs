// Stand-in for the Unity engine: 2D physics; rays against the scene's colliders, and each step moves bodies and reports triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The enabled colliders the ray crosses within distance, nearest first; a zero direction finds those holding the origin.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 unit = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Colliders())
            {
                float at = collider.Cast(origin, unit);
                if (at >= 0 && at <= distance && (at == 0 || unit != Vector2.zero))
                {
                    hits.Add(new RaycastHit2D { collider = collider, distance = at, point = origin + unit * at });
                }
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        static List<Collider2D> Colliders()
        {
            return Host.SceneComponents().OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody2D body in Host.SceneComponents().OfType<Rigidbody2D>().ToList())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    // Bodies are moved with no collision response, so they pass through colliders
                    // that are not triggers, unlike Unity, where a solid collider stops a dynamic
                    // body.
                    body.Step(deltaTime);
                }
            }
            List<Collider2D> colliders = Colliders();
            List<Rigidbody2D> bodies = colliders.Select(c => c.gameObject.GetComponentInParent<Rigidbody2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair where neither collider has a Rigidbody2D still counts as touching
                    // here, unlike Unity, which sends trigger messages only when at least one of
                    // the two has a body.
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] == null || bodies[i] != bodies[j]) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in touching.Where(pair => !now.Contains(pair)).ToList())
            {
                Report(pair, "OnTriggerExit2D");
            }
            foreach (var pair in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                Report(pair, "OnTriggerEnter2D");
            }
            touching = now;
        }

        internal static void Forget()
        {
            touching.Clear();
        }

        static void Report((Collider2D a, Collider2D b) pair, string message)
        {
            Host.Message(pair.a.gameObject, message, pair.b);
            Host.Message(pair.b.gameObject, message, pair.a);
        }
    }
}
