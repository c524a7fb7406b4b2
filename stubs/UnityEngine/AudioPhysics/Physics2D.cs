// Stand-in for Unity's 2D physics: colliders, Rigidbody2D, Physics2D queries and trigger messages (overlap tests only, no dynamics).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    /// <summary>
    /// This stub carries no state and here only marks which colliders share a body for trigger
    /// messages. Unity's Rigidbody2D simulates velocity, gravity and body types.
    /// </summary>
    public class Rigidbody2D : Component
    {
    }

    /// <summary>
    /// Only box and circle shapes exist in this stub. Unity also has polygon, edge, capsule and
    /// composite colliders, and its Collider2D has bounds, friction and layer-mask members that are
    /// not kept here.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                        return rb;
                }
                return null;
            }
        }

        // World shape: a circle (radius >= 0) or an axis-aligned box (radius < 0) from min to max.
        internal abstract void GetShape(out Vector2 min, out Vector2 max, out float radius);

        private void OnEnable()
        {
            Physics2D.Register(this);
        }

        private void OnDisable()
        {
            Physics2D.Colliders.Remove(this);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override void GetShape(out Vector2 min, out Vector2 max, out float radius)
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            // A rotated box becomes the axis-aligned box around its four corners, so it reaches
            // further than Unity's oriented box collider would.
            for (int i = 0; i < 4; i++)
            {
                float x = offset.x + ((i & 1) == 0 ? -0.5f : 0.5f) * size.x;
                float y = offset.y + ((i & 2) == 0 ? -0.5f : 0.5f) * size.y;
                Vector3 p = transform.TransformPoint(new Vector3(x, y, 0f));
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
            radius = -1f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void GetShape(out Vector2 min, out Vector2 max, out float radius)
        {
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            Vector3 s = transform.lossyScale;
            min = max = new Vector2(c.x, c.y);
            radius = this.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public static class Physics2D
    {
        private const int kIgnoreRaycastLayer = 2;

        internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
        private static HashSet<(Collider2D, Collider2D)> s_touching = new HashSet<(Collider2D, Collider2D)>(new PairComparer());

        internal static void Register(Collider2D c)
        {
            if (!Colliders.Contains(c))
                Colliders.Add(c);
            Frames.PhysicsStep -= Step;
            Frames.PhysicsStep += Step;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Live())
            {
                if (c.gameObject.layer == kIgnoreRaycastLayer)
                    continue;
                c.GetShape(out Vector2 min, out Vector2 max, out float r);
                if (Overlap(point, point, radius, min, max, r))
                    hits.Add(c);
            }
            return hits.ToArray();
        }

        private static List<Collider2D> Live()
        {
            Colliders.RemoveAll(c => c == null || !c.isActiveAndEnabled);
            return new List<Collider2D>(Colliders);
        }

        private static bool Overlap(Vector2 aMin, Vector2 aMax, float aR, Vector2 bMin, Vector2 bMax, float bR)
        {
            if (aR < 0f && bR < 0f)
                return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
            if (aR < 0f)
                return Overlap(bMin, bMax, bR, aMin, aMax, aR);
            // a is a circle at aMin; find the nearest point of b (a box, or b's centre for a circle).
            float nx = Math.Clamp(aMin.x, bMin.x, bMax.x);
            float ny = Math.Clamp(aMin.y, bMin.y, bMax.y);
            float dx = aMin.x - nx, dy = aMin.y - ny, reach = aR + Math.Max(bR, 0f);
            return dx * dx + dy * dy <= reach * reach;
        }

        private static void Step()
        {
            List<Collider2D> live = Live();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            for (int i = 0; i < live.Count; i++)
            {
                Collider2D a = live[i];
                a.GetShape(out Vector2 aMin, out Vector2 aMax, out float aR);
                Rigidbody2D aRb = a.attachedRigidbody;
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D b = live[j];
                    // Layers are not consulted, so a pair triggers whatever layers it is on. Unity
                    // skips pairs whose layers the 2D collision matrix disables.
                    if (!a.isTrigger && !b.isTrigger)
                        continue;
                    // Unity raises trigger messages only when a Rigidbody2D takes part, and never
                    // between colliders of the same body.
                    Rigidbody2D bRb = b.attachedRigidbody;
                    if ((aRb == null && bRb == null) || ReferenceEquals(aRb, bRb))
                        continue;
                    b.GetShape(out Vector2 bMin, out Vector2 bMax, out float bR);
                    if (Overlap(aMin, aMax, aR, bMin, bMax, bR))
                        now.Add((a, b));
                }
            }
            HashSet<(Collider2D, Collider2D)> before = s_touching;
            s_touching = now;
            foreach ((Collider2D, Collider2D) p in now)
                SendPair(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach ((Collider2D, Collider2D) p in before)
                if (!now.Contains(p))
                    SendPair(p, "OnTriggerExit2D");
        }

        private static void SendPair((Collider2D, Collider2D) p, string message)
        {
            Send(p.Item1, message, p.Item2);
            Send(p.Item2, message, p.Item1);
        }

        private static void Send(Collider2D self, string message, Collider2D other)
        {
            if (self == null)
                return;
            GameObject go = self.gameObject;
            Rigidbody2D rb = self.attachedRigidbody;
            go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            if (rb != null && rb.gameObject != go)
                rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        private sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y)
            {
                return (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2))
                    || (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            }

            public int GetHashCode((Collider2D, Collider2D) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }
    }
}
