// Stand-in for Unity's 2D colliders: overlapping enabled colliders on active objects send trigger messages each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Tests every overlap on axis-aligned bounds, so a rotated box collides as the larger square
    /// around it. Unlike Unity, trigger messages go to every pair of enabled colliders on different
    /// objects, with no isTrigger flag and no Rigidbody2D needed. OverlapPoint returns the
    /// overlapping collider that comes last in the engine loop's object order, not the one with the
    /// lowest Z as in Unity.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// The axis-aligned box around the rotated, scaled box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue);
                Vector3 max = new Vector3(float.MinValue, float.MinValue);
                for (int i = 0; i < 4; i++)
                {
                    Vector3 corner = transform.TransformPoint(offset + new Vector2(size.x * (i % 2 - 0.5f), size.y * (i / 2 - 0.5f)));
                    min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y));
                    max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapPoint(Vector2 point)
        {
            List<Collider2D> colliders = ActiveColliders();
            for (int i = colliders.Count - 1; i >= 0; i--)
            {
                if (Overlap(colliders[i], point))
                {
                    return colliders[i];
                }
            }
            return null;
        }

        internal static void Step()
        {
            List<Collider2D> colliders = ActiveColliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (a.gameObject != b.gameObject && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!now.Contains((a, b)) && a && b)
                {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }

        internal static void Clear()
        {
            touching.Clear();
        }

        private static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in EngineLoop.Objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Collider2D collider in go.GetComponents<Collider2D>())
                    {
                        if (collider.enabled)
                        {
                            colliders.Add(collider);
                        }
                    }
                }
            }
            return colliders;
        }

        private static void Send(GameObject go, string message, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
            {
                if (behaviour.enabled && go.activeInHierarchy && other && other.gameObject.activeInHierarchy)
                {
                    behaviour.SendMessageIfExists(message, other);
                }
            }
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Bounds p = a.bounds;
            Bounds q = b.bounds;
            return p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y;
        }

        private static bool Overlap(Collider2D collider, Vector2 point)
        {
            Bounds box = collider.bounds;
            return box.min.x <= point.x && point.x <= box.max.x && box.min.y <= point.y && point.y <= box.max.y;
        }
    }
}
