// Stand-in for the Unity engine: a character controller, an upright capsule moved by Move.
using System.Linq;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public bool isGrounded { get; private set; }

        internal override Vector3 Extents(Vector3 scale) => CapsuleCollider.CapsuleExtents(radius, height, scale);

        // Moves along y, then x, then z; each part stops where the box would enter a solid collider
        // that it did not already overlap. A stopped downward part grounds the controller.
        public void Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            Collider[] solids = FindObjectsOfType<Collider>().Where(c => c.enabled && !c.isTrigger && c.gameObject != gameObject).ToArray();
            isGrounded = false;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float d = motion[axis];
                if (d == 0) continue;
                Vector3 unit = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
                GetBox(out Vector3 min, out Vector3 max);
                foreach (Collider solid in solids)
                {
                    solid.GetBox(out Vector3 otherMin, out Vector3 otherMax);
                    // The moved box is widened by the hair along the move, so any entry at all stops it.
                    if (Physics.Overlap(min, max, otherMin, otherMax) || !Physics.Overlap(min + unit * (d - Physics.hair), max + unit * (d + Physics.hair), otherMin, otherMax)) continue;
                    d = d > 0 ? Mathf.Min(d, otherMin[axis] - max[axis]) : Mathf.Max(d, otherMax[axis] - min[axis]);
                    if (axis == 1 && motion.y < 0) isGrounded = true;
                }
                transform.position += unit * d;
            }
        }
    }
}
