// Stand-in for Unity's 2D trigger colliders: each frame every pair of active, enabled colliders
// whose shapes overlap gets OnTriggerEnter2D on the first frame and OnTriggerStay2D after it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    /// <summary>
    /// Every enabled collider acts as a trigger in this stub: there is no isTrigger, no Rigidbody2D
    /// is needed, and nothing sends OnCollisionEnter2D or pushes objects apart, unlike Unity.
    /// </summary>
    public class Collider2D : Behaviour {
        // World shape: centre, half extents along the turned axes, turn and whether it is a circle.
        internal float cx, cy, hx, hy, cos, sin;
        internal bool circle;
        internal float minX, maxX, minY, maxY;

        internal virtual void Measure() {
        }
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;

        internal override void Measure() {
            Transform t = transform;
            Vector3 p = t.position;
            // The radius uses the local scale only, so a parent's scale is ignored, where Unity
            // uses the world scale; this stub has no circle offset either.
            float r = radius * Math.Max(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y));
            circle = true;
            cx = p.x;
            cy = p.y;
            hx = hy = r;
            minX = cx - r;
            maxX = cx + r;
            minY = cy - r;
            maxY = cy + r;
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override void Measure() {
            Transform t = transform;
            Vector3 p = t.position;
            float rad = t.rotationZ * Mathf.Deg2Rad;
            cos = (float)Math.Cos(rad);
            sin = (float)Math.Sin(rad);
            // Offset and size use the local scale only, ignoring a parent's scale, unlike Unity.
            float ox = offset.x * t.localScale.x;
            float oy = offset.y * t.localScale.y;
            circle = false;
            cx = p.x + ox * cos - oy * sin;
            cy = p.y + ox * sin + oy * cos;
            hx = Math.Abs(size.x * t.localScale.x) / 2;
            hy = Math.Abs(size.y * t.localScale.y) / 2;
            float ex = Math.Abs(cos) * hx + Math.Abs(sin) * hy;
            float ey = Math.Abs(sin) * hx + Math.Abs(cos) * hy;
            minX = cx - ex;
            maxX = cx + ex;
            minY = cy - ey;
            maxY = cy + ey;
        }
    }

    static class Physics {
        // Sorts the colliders along x and tests only the pairs whose boxes meet.
        internal static void Step() {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D c in Engine.colliders) {
                if (!c.enabled || c.IsGone || !c.gameObject.activeInHierarchy) continue;
                c.Measure();
                live.Add(c);
            }
            live.Sort((a, b) => a.minX.CompareTo(b.minX));
            Dictionary<GameObject, bool> listens = new Dictionary<GameObject, bool>();
            List<(Collider2D, Collider2D, long)> touching = new List<(Collider2D, Collider2D, long)>();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < live.Count; i++) {
                Collider2D a = live[i];
                for (int j = i + 1; j < live.Count && live[j].minX <= a.maxX; j++) {
                    Collider2D b = live[j];
                    if (b.minY > a.maxY || b.maxY < a.minY || a.gameObject == b.gameObject) continue;
                    if (!Listens(a.gameObject, listens) && !Listens(b.gameObject, listens)) continue;
                    if (!Overlap(a, b)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    touching.Add((a, b, key));
                }
            }
            touching.Sort((x, y) => x.Item3.CompareTo(y.Item3));
            foreach ((Collider2D a, Collider2D b, long key) in touching) {
                // OnTriggerExit2D is never sent when a pair stops touching, unlike Unity.
                string message = Engine.Touching(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Engine.SendToAll(a.gameObject, message, b);
                Engine.SendToAll(b.gameObject, message, a);
            }
            Engine.SetContacts(now);
        }

        static bool Listens(GameObject go, Dictionary<GameObject, bool> known) {
            if (!known.TryGetValue(go, out bool result)) {
                result = Engine.Handles(go, "OnTriggerEnter2D") || Engine.Handles(go, "OnTriggerStay2D");
                known[go] = result;
            }
            return result;
        }

        static bool Overlap(Collider2D a, Collider2D b) {
            if (a.circle && b.circle) {
                float dx = a.cx - b.cx;
                float dy = a.cy - b.cy;
                float r = a.hx + b.hx;
                return dx * dx + dy * dy < r * r;
            }
            if (a.circle) return CircleBox(a, b);
            if (b.circle) return CircleBox(b, a);
            return Separated(a, b) == false && Separated(b, a) == false;
        }

        // The circle's centre in the box's own axes, against the nearest point of the box.
        static bool CircleBox(Collider2D c, Collider2D box) {
            float dx = c.cx - box.cx;
            float dy = c.cy - box.cy;
            float lx = dx * box.cos + dy * box.sin;
            float ly = -dx * box.sin + dy * box.cos;
            float nx = Math.Clamp(lx, -box.hx, box.hx);
            float ny = Math.Clamp(ly, -box.hy, box.hy);
            if (nx == lx && ny == ly) return true;
            float ex = lx - nx;
            float ey = ly - ny;
            return ex * ex + ey * ey < c.hx * c.hx;
        }

        // True when one of a's axes separates the two boxes.
        static bool Separated(Collider2D a, Collider2D b) {
            float[][] axes = { new[] { a.cos, a.sin }, new[] { -a.sin, a.cos } };
            float[] half = { a.hx, a.hy };
            for (int k = 0; k < 2; k++) {
                float ax = axes[k][0];
                float ay = axes[k][1];
                float distance = Math.Abs((b.cx - a.cx) * ax + (b.cy - a.cy) * ay);
                float reach = Math.Abs(b.hx * (b.cos * ax + b.sin * ay)) + Math.Abs(b.hy * (-b.sin * ax + b.cos * ay));
                if (distance > half[k] + reach) return true;
            }
            return false;
        }
    }
}
