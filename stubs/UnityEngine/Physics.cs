// Engine stand-in: the orthographic camera, 2D bodies and trigger colliders stepped in the fixed
// step, and the 3D box raycast the card book uses. Plain geometry, not Unity's physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                return Engine.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider on an active object whose x-y box holds the
        /// ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            // Unlike Unity, which casts along ray.direction and hits only colliders ahead of the
            // origin, this stub ignores the direction and the box's rotation and z size, so a box
            // behind the origin sorts first.
            var boxes = Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>())
                .Where(b => b.enabled && Math.Abs(ray.origin.x - b.transform.position.x) <= b.size.x * Math.Abs(b.transform.localScale.x) / 2
                    && Math.Abs(ray.origin.y - b.transform.position.y) <= b.size.y * Math.Abs(b.transform.localScale.y) / 2)
                .OrderBy(b => b.transform.position.z - ray.origin.z).ToList();
            if (boxes.Count == 0) return false;
            hit.collider = boxes[0];
            hit.point = new Vector3(ray.origin.x, ray.origin.y, boxes[0].transform.position.z);
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 HalfExtents { get { return Vector2.zero; } }
        internal Vector2 Center { get { return transform.position; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfExtents { get { return new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { return radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)); } }
        internal override Vector2 HalfExtents { get { return new Vector2(WorldRadius, WorldRadius); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        /// <summary>
        /// Both modes ignore mass here, while Unity divides the change by the body's mass; Force
        /// mode scales by Time.deltaTime, which already includes timeScale.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Unlike Unity, every collider here acts as a trigger: overlapping bodies are never pushed
        /// apart, only OnTriggerEnter2D is sent (no Stay or Exit), gravity is fixed at 9.81 down,
        /// and rotation is ignored.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body.isKinematic) continue;
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var colliders = Engine.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<long>();
            var entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || a.GetComponentInParent<Rigidbody2D>() == null && b.GetComponentInParent<Rigidbody2D>() == null) continue;
                    if (!Overlap(a, b)) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (!Engine.overlaps.Contains(key)) entered.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            Engine.overlaps = now;
            foreach (var pair in entered)
            {
                Trigger(pair.Key, pair.Value);
                Trigger(pair.Value, pair.Key);
            }
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Object, object> ids = new System.Runtime.CompilerServices.ConditionalWeakTable<Object, object>();
        static long next;
        static long Id(Object o) { return (long)ids.GetValue(o, _ => ++next); }
        static long Key(Collider2D a, Collider2D b)
        {
            long x = Id(a), y = Id(b);
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            if (!self || !other || !self.gameObject.activeInHierarchy) return;
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Engine.Call(b, "OnTriggerEnter2D", other);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var ca = a as CircleCollider2D;
            var cb = b as CircleCollider2D;
            if (ca != null && cb != null) return (a.Center - b.Center).magnitude <= ca.WorldRadius + cb.WorldRadius;
            if (ca != null || cb != null)
            {
                var circle = ca ?? cb;
                Collider2D box = ca != null ? b : a;
                Vector2 c = circle.Center, bc = box.Center, h = box.HalfExtents;
                var nearest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
                return (c - nearest).magnitude <= circle.WorldRadius;
            }
            Vector2 d = a.Center - b.Center, ha = a.HalfExtents, hb = b.HalfExtents;
            return Math.Abs(d.x) <= ha.x + hb.x && Math.Abs(d.y) <= ha.y + hb.y;
        }
    }
}
