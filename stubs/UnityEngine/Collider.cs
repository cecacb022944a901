// Stand-in for the Unity engine: a collider, taken as a world-axis box (rotation ignored).
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }

        // Half the box's size in world units, for the given world scale (all parts positive).
        internal abstract Vector3 Extents(Vector3 scale);

        internal void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 middle = transform.position + Vector3.Scale(center, scale);
            Vector3 extents = Extents(new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            min = middle - extents;
            max = middle + extents;
        }
    }
}
