// Stand-in for the Unity engine: casts against the colliders' world-axis boxes, and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        static List<(Collider a, Collider b)> touching = new List<(Collider a, Collider b)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            List<RaycastHit> hits = Cast(origin, Vector3.zero, direction, maxDistance);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Count > 0;
        }

        // The box keeps its world-axis orientation; hits come nearest first.
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance) =>
            Cast(center, halfExtents, direction, maxDistance).OrderBy(h => h.distance).ToArray();

        // Sweeps a box (a point when half is zero) from origin; a collider that contains origin is not hit.
        static List<RaycastHit> Cast(Vector3 origin, Vector3 half, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                c.GetBox(out Vector3 min, out Vector3 max);
                if (Overlap(origin, origin, min, max)) continue;
                float enter = 0, exit = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float low = min[i] - half[i] - origin[i], high = max[i] + half[i] - origin[i];
                    if (d[i] == 0) { if (low > 0 || high < 0) exit = -1; continue; }
                    enter = Mathf.Max(enter, Mathf.Min(low / d[i], high / d[i]));
                    exit = Mathf.Min(exit, Mathf.Max(low / d[i], high / d[i]));
                }
                if (enter >= exit) continue;
                Vector3 at = origin + d * enter;
                Vector3 point = new Vector3(Mathf.Clamp(at.x, min.x, max.x), Mathf.Clamp(at.y, min.y, max.y), Mathf.Clamp(at.z, min.z, max.z));
                hits.Add(new RaycastHit { point = point, distance = enter, collider = c });
            }
            return hits;
        }

        // Boxes overlap when they share more than a hair's depth on every axis (touching faces do not).
        internal const float hair = 1e-4f;

        internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            for (int i = 0; i < 3; i++)
                if (aMin[i] >= bMax[i] - hair || bMin[i] >= aMax[i] - hair) return false;
            return true;
        }

        // Sends OnTriggerEnter / OnTriggerExit to both objects when a pair with a trigger starts or stops
        // overlapping. A collider that is disabled, deactivated or destroyed leaves its pairs silently.
        internal static void Step()
        {
            Collider[] all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            var now = new List<(Collider a, Collider b)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    if (!(all[i].isTrigger || all[j].isTrigger) || all[i].gameObject == all[j].gameObject) continue;
                    all[i].GetBox(out Vector3 aMin, out Vector3 aMax);
                    all[j].GetBox(out Vector3 bMin, out Vector3 bMax);
                    if (Overlap(aMin, aMax, bMin, bMax)) now.Add((all[i], all[j]));
                }
            var was = touching;
            touching = now;
            foreach (var pair in now)
                if (!Has(was, pair)) Send("OnTriggerEnter", pair);
            foreach (var pair in was)
                if (!Has(now, pair) && all.Contains(pair.a) && all.Contains(pair.b)) Send("OnTriggerExit", pair);
        }

        static bool Has(List<(Collider a, Collider b)> pairs, (Collider a, Collider b) p) => pairs.Exists(q =>
            ReferenceEquals(q.a, p.a) && ReferenceEquals(q.b, p.b) || ReferenceEquals(q.a, p.b) && ReferenceEquals(q.b, p.a));

        static void Send(string message, (Collider a, Collider b) pair)
        {
            pair.a.gameObject.SendMessage(message, pair.b);
            pair.b.gameObject.SendMessage(message, pair.a);
        }

        internal static void ResetState() { touching.Clear(); }
    }
}
